/*
 * Queries the PDA web service for task state. GetTaskCount returns the count table mapped through
 * TaskCountMod, SysTaskConnect reports a heartbeat for one task, and StockTask returns the
 * stocktaking count as raw text. Enum arguments are sent as integers, and string arguments are
 * percent-encoded, with null sent as empty.
 */
using System;
using System.Web;
using PrivaLia;
using telbenix.common;
using System.Data;
namespace SmartInterFace_BLL.BLL
{
    /// <summary>
    /// 获取任务
    /// </summary>
    public sealed class GetTaskInfo : GetTask
    {
        /// <summary>
        /// 上报任务连接情况
        /// </summary>
        /// <returns></returns>
        public DataTable GetTaskCount(string palmno, string loginid, string depid)
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetTaskCount?palmno=" + EscapeQueryValue(palmno) + "&loginid=" + EscapeQueryValue(loginid) + "&depid=" + EscapeQueryValue(depid);

            return HttpService.GetUrlDataTable<TaskCountMod>(url);
        }

        /// <summary>
        /// 任务心跳
        /// </summary>
        /// <returns></returns>
        public string SysTaskConnect(Utility.Moditype moditype, string serial, string palmno, Utility.IsTaskRecv status)
        {
            // moditype and status are cast to int, so renumbering either enum changes what the
            // service receives without any compile error.
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/SysTaskConnect?moditype=" + (int)moditype + "&palmno=" + EscapeQueryValue(palmno)
                + "&serial=" + EscapeQueryValue(serial) + "&status=" + (int)status;

            // The reply is returned unparsed, and interpreting it is left to the caller.
            return HttpService.GetUrlString(url);
        }

        /// <summary>
        /// 查看盘点任务数
        /// </summary>
        /// <param name="depid"></param>
        /// <returns></returns>
        public string StockTask(string palmno, string depid)
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/StockTask?palmno=" + EscapeQueryValue(palmno) + "&depid=" + EscapeQueryValue(depid);

            return HttpService.GetUrlString(url);
        }

        private static string EscapeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }

   
    }
}
