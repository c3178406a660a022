/*
 * Wraps box and batch lookups and updates on Pelvalio_Android_PDAService. Each public method joins
 * Utility.WebServiceUrl, the service path, the method name and a query string, passes the URL to
 * HttpService, and returns the DataTable, string or bool it yields. String arguments go through
 * EscapeQueryValue, while int and bool arguments are appended as their text form. The class keeps
 * no state, so calls are independent and any order between them is up to the caller.
 */
using System;
using System.Data;
using telbenix.common;

namespace SmartInterFace_BLL.BLL
{
    /// <summary>
    /// 出货单盘点出库
    /// </summary>
    public sealed class CheckPudInfo : CheckPdu
    {
        #region 扫描标签并检验属否正确
        /// <summary>
        /// 获取批次盘点表中的数据
        /// </summary>
        /// <param name="senddep">库房</param>
        /// <returns></returns>
        public DataTable GetSendbatch(string senddep)
        {
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetSendbatch?senddep=" + EscapeQueryValue(senddep);

            // Rows are mapped with CheckPudInfoMod as the type argument, as in the other table
            // lookups in this class.
            return HttpService.GetUrlDataTable<PrivaLia.CheckPudInfoMod>(ResultBuyDealUrl);

        }
        /// <summary>
        /// 根据箱标签获取单箱配件信息
        /// </summary>
        /// <param name="packboxno">箱标签</param>
        /// <returns></returns>
        public DataTable GetBoxCountByNo(string packboxno)
        {
            //拼写Url地址
            string GetUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetBoxCountByNo?packboxno=" + EscapeQueryValue(packboxno);

            return HttpService.GetUrlDataTable<PrivaLia.CheckPudInfoMod>(GetUrl);
        }

        /// <summary>
        /// 根据没有经过整件调配单的配件标签验证箱标签
        /// </summary>
        /// <param name="unitesendboxserial">整件调配单SERIAL</param>
        /// <param name="sendboxserial">送货单SERIAL</param>
        /// <returns></returns>
        public DataTable GetBoxCountByNoCheck(string unitesendboxserial,string sendboxserial)
        {
            //拼写Url地址
            string GetUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetBoxCountByNoCheck?unitesendboxserial=" + EscapeQueryValue(unitesendboxserial) + "&sendboxserial=" + EscapeQueryValue(sendboxserial);

            // Each serial is escaped separately before the two are joined with "&", so a serial
            // that contains "&" cannot split into an extra parameter.
            return HttpService.GetUrlDataTable<PrivaLia.CheckPudInfoMod>(GetUrl);
        }

        /// <summary>
        /// 跟新扫描过的箱号盘点状态为44
        /// </summary>
        /// <param name="packboxno">箱标签</param>
        /// <returns></returns>
        public string UpdateBoxCountByNo(string packboxno)
        {
            //拼写Url地址
            string GetUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/UpdateBoxCountByNo?packboxno=" + EscapeQueryValue(packboxno);

            // Only the box label is sent, and the reply text is returned unchanged for the caller
            // to interpret.
            return HttpService.GetUrlString(GetUrl);
        }

        /// <summary>
        /// 整件调配单的箱标签查询
        /// </summary>
        /// <param name="unitesendboxserial"></param>
        /// <returns></returns>
        public DataTable GetboxCountByTow(string unitesendboxserial)
        {
            //拼写Url地址
            string GetUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetboxCountByTow?unitesendboxserial=" + EscapeQueryValue(unitesendboxserial);

            return HttpService.GetUrlDataTable<PrivaLia.CheckPudInfoMod>(GetUrl);
        }

        #endregion

        #region 单据盘点完，更新车间送货单表
        /// <summary>
        /// 更新车间送货单表
        /// </summary>
        /// <param name="sendboxserial">订单</param>
        /// <param name="sendbatchno">配料批次</param>
        /// <param name="addcarriage">附加运费</param>
        /// <param name="loginid">登陆人员</param>
        public string updatesend_AddtoSendbatch(int sendboxserial, string sendbatchno, string addcarriage, string loginid)
        {
            //拼写Url地址
            string GetUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/updatesend_AddtoSendbatch?sendboxserial=" + sendboxserial + "&sendbatchno=" + EscapeQueryValue(sendbatchno) + "&addcarriage=" + EscapeQueryValue(addcarriage) + "&loginid=" + EscapeQueryValue(loginid) + "";
            // sendboxserial is an int and needs no escaping, so 42 becomes "sendboxserial=42". The
            // trailing empty string adds nothing.
            return HttpService.GetUrlString(GetUrl);
        }
        #endregion

        #region 根据传入的值是否是配调单来修改钱数

        /// <summary>
        /// 根据传入的值是否是配调单来修改钱数
        /// </summary>
        /// <param name="sendboxserial"></param>
        /// <param name="Isunitesendboxserial"></param>
        /// <returns></returns>
        public bool InputMoney(int sendboxserial,bool Isunitesendboxserial)
        {
            //拼写Url地址
            string GetUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/InputMoney?sendboxserial=" + sendboxserial + "&Isunitesendboxserial=" + Isunitesendboxserial + "";
            // The bool is written through its ToString, so true is sent as "True", for example
            // "...InputMoney?sendboxserial=7&Isunitesendboxserial=True".
            return HttpService.GetUrlBool(GetUrl);
        }
        #endregion

        /// <summary>
        /// Turns null into an empty string before percent-encoding, because Uri.EscapeDataString
        /// throws on null. For example, "A 1&amp;2" becomes "A%201%262", and null becomes an empty
        /// parameter value.
        /// </summary>
        private static string EscapeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
