/*
 * Wraps warehouse-count calls on Pelvalio_Android_PDAService. Each method builds a URL from
 * Utility.WebServiceUrl, the service path, the method name and query values, passes it to
 * HttpService, and returns the table, string or bool it yields. Enum arguments are cast to int, so
 * the service receives their numeric value, and every string argument is percent-encoded through
 * EscapeQueryValue. No state is shared between calls.
 */
using System;
using System.Data;
using telbenix.common;

namespace SmartInterFace_BLL.BLL
{
    public sealed class CheckWareHouseInfo : CheckWareHouse
    {
        #region 库存明细
        /// <summary>
        /// Returns rows mapped as CheckWarehouseMod for palmno and the numeric SiftType.
        /// </summary>
        public DataTable GetCheckWareHouse(string palmno, Utility.checkWareHouseType SiftType)
        {
            // The enum's underlying number is sent, not its name. For example, a member with value
            // 2 yields "&SiftType=2", so renumbering or reordering the enum changes what the
            // service receives.
            int StType = (int)SiftType;
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetCheckWareHouse?PalmNo=" + EscapeQueryValue(palmno) + "&SiftType=" + StType;

            return HttpService.GetUrlDataTable<PrivaLia.CheckWarehouseMod>(ResultBuyDealUrl);
        }
        #endregion

        #region 盘点验证
        /// <summary>
        /// 盘点验证
        /// </summary>
        /// <param name="serial">序号</param>
        /// <param name="fitstatus">状态</param>
        /// <param name="palmno">盘点单号</param>
        /// <param name="loginid">登陆人</param>
        /// <returns></returns>
        public string UpdateCheckStatus(string serial, Utility.checkWareHousefitstatus fitstatus, string palmno, string loginid,string remark,string maxcount)
        {
            // As above, fitstatus goes out as its integer value, so the enum's numbers must match
            // the codes the service expects.
            int fits = (int)fitstatus;
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/UpdateCheckStatus?serial=" + EscapeQueryValue(serial) + "&fitstatus=" +
            fits + "&palmno=" + EscapeQueryValue(palmno) + "&loginid=" + EscapeQueryValue(loginid) + "&remark=" + EscapeQueryValue(remark) + "&maxcount=" + EscapeQueryValue(maxcount);

            return HttpService.GetUrlString(ResultBuyDealUrl);
        }
        #endregion

        #region 移入库房
        /// <summary>
        /// 移入库房
        /// </summary>
        /// <param name="fittingscoding">配件代码</param>
        /// <param name="newwarehouse">新库房</param>
        /// <param name="loginid">登陆人</param>
        /// <param name="palmno">盘点单号</param>
        /// <param name="depid">原库房</param>
        /// <returns></returns>
        public string MoveWare(string fittingscoding, string newwarehouse, string loginid, string palmno,string depid)
        {
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/MoveWare?fittingscoding=" + EscapeQueryValue(fittingscoding) + "&newwarehouse="
                + EscapeQueryValue(newwarehouse) + "&loginid=" + EscapeQueryValue(loginid) + "&palmno=" + EscapeQueryValue(palmno)+"&depid="+EscapeQueryValue(depid);

            // Both the target warehouse and the source depid are sent, each escaped, together with
            // the part code, the user and the count-sheet number.
            return HttpService.GetUrlString(ResultBuyDealUrl);
        }

        /// <summary>
        /// 检验新库房是否正确
        /// </summary>
        /// <param name="newwarehouse">新库房</param>
        /// <returns></returns>
        public bool CheckNewhouseCode(string newwarehouse,string depid)
        {
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/CheckNewhouseCode?newwarehouse=" + EscapeQueryValue(newwarehouse)+"&depid="+EscapeQueryValue(depid);

            // The bool result lets a caller check newwarehouse against depid before calling
            // MoveWare.
            return HttpService.GetUrlBool(ResultBuyDealUrl);
        }
        #endregion

        #region 更新任务盘点表状态
        /// <summary>
        /// 更新任务盘点表状态
        /// </summary>
        /// <param name="serial">序号</param>
        /// <param name="palmno">盘单号</param>
        /// <param name="loginid">登陆人</param>
        /// <returns></returns>
        public string SaveTaskCheckWareHouse(string serial, string palmno, string loginid)
        {

            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/SaveTaskCheckWareHouse?serial=" + EscapeQueryValue(serial) + "&palmno=" + EscapeQueryValue(palmno) + "&loginid=" + EscapeQueryValue(loginid);

            // Only serial, palmno and loginid are sent, and the reply text is returned as it is.
            return HttpService.GetUrlString(ResultBuyDealUrl);
        }
        #endregion

        private static string EscapeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
