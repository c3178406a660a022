/*
 * Drives quick stocktaking on a PDA through GET calls to the web service. It fetches task rows
 * mapped through sub_palmpdtaskMod and remark types through pub_datacontentMod, then submits a
 * counted quantity and remark type per task line. A task is closed with SaveTask, or all tasks of
 * a type are marked complete with SaveAllTask, and GetServerTime returns the service time as raw
 * text. String arguments are percent-encoded, with null sent as empty, and enum arguments are sent
 * as integers.
 */
using System;
using System.Web;
using PrivaLia;
using telbenix.common;
using System.Data;


namespace SmartInterFace_BLL.BLL
{
    /// <summary>
    /// 快速盘点
    /// </summary>
    public sealed class TakeStockInfo : TakeStock
    {

        public DataTable GetSTakeStockData(string palmno, string pdtype, string depid, Utility.IschekType IschekType)
        {
            // The check type travels as its integer value, so an enum member whose value is 1 is
            // sent as IsCheckType=1.
            var ischetype = (int)IschekType;

            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetSTakeStockData?PalmNo=" + EscapeQueryValue(palmno)
                + "&pdtype=" + EscapeQueryValue(pdtype) + "&depid=" + EscapeQueryValue(depid) + "&IsCheckType=" + ischetype;

            return HttpService.GetUrlDataTable<sub_palmpdtaskMod>(url);
        }

        /// <summary>
        /// 获取配件备注
        /// </summary>
        /// <returns></returns>
        public DataTable GetRemarktype()
        {
            var remarktypeurl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetRemarktype";

            return HttpService.GetUrlDataTable<pub_datacontentMod>(remarktypeurl);
        }

        /// <summary>
        /// 获取服务时间
        /// </summary>
        /// <returns></returns>
        public string GetServerTime()
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetServerTime";

            return HttpService.GetUrlString(url);
        }

        /// <summary>
        /// 提交盘点任务反馈数量和备注
        /// </summary>
        /// <param name="TaskType"></param>
        /// <param name="serial"></param>
        /// <param name="pdcount"></param>
        /// <param name="remarktype"></param>
        /// <param name="palmno"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public string UpPdTaskCheck(Utility.PDTaskCheckType TaskType, string serial, string pdcount, string remarktype, string palmno, string loginid)
        {
            int ChecktType=(int)TaskType;
            // The remark parameter is fixed text rather than an argument, so only remarktype
            // carries a remark from this method. pdcount is passed through without any check that
            // it is numeric.
            var str = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/UpPdTaskCheck?checktype=" + ChecktType + "&serial=" + EscapeQueryValue(serial) + "&pdcount=" 
                + EscapeQueryValue(pdcount) + "&remarktype=" + EscapeQueryValue(remarktype) + "&remark=  &palmno=" + EscapeQueryValue(palmno) + "&loginid=" + EscapeQueryValue(loginid);

            return HttpService.GetUrlString(str);
        }

        /// <summary>
        /// 退出快速盘点
        /// </summary>
        /// <returns></returns>
        public string SaveTask(string serial, string LoginId, string depid)
        {
            var str = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/SaveTask?serial=" + EscapeQueryValue(serial) + "&LoginId=" + EscapeQueryValue(LoginId) + "&depid=" + EscapeQueryValue(depid);

            return HttpService.GetUrlString(str);
        }

        /// <summary>
        /// 更新盘点任务状态为完成
        /// </summary>
        /// <returns></returns>
        public string SaveAllTask(string LoginId, string palmno, Utility.TaskType pdtype)
        {
            // pdtype is the integer value of the task-type enum, so passing a different member
            // changes the pdtype the service receives.
            var TaskType = (int)pdtype;

            var str = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/SaveAllTask?LoginId=" + EscapeQueryValue(LoginId) + "&palmno=" + EscapeQueryValue(palmno) + "&pdtype=" + TaskType;

            return HttpService.GetUrlString(str);
        }

        private static string EscapeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }

    }
}
