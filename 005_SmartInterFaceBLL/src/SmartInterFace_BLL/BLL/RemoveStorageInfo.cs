/*
 * Loads picking tasks for a handheld and saves picking results, each through one GET request made
 * by HttpService. The task list comes back as a DataTable of MoveWarehouseMod rows. Both save
 * calls return the reply text with its quotes removed.
 */
using PrivaLia;
using System;
using System.Data;
using telbenix.common;

namespace SmartInterFace_BLL.BLL
{
    /// <summary>
    /// 拿货信息
    /// </summary>
    public sealed class RemoveStorageInfo : RemoveStorage
    {
        /// <summary>
        /// 获取拿货信息
        /// </summary>
        /// <param name="palmno">手持号</param>
        /// <returns></returns>
        public DataTable GetRemoveStorage(string palmno, Utility.TaskType pdtype)
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetRemoveStorage?PalmNo=" + EscapeQueryValue(palmno);
            return HttpService.GetUrlDataTable<MoveWarehouseMod>(url);
        }

        /// <summary>
        /// 保存拿货的关闭窗术
        /// </summary>
        /// <param name="serial">任务单号</param>
        /// <returns>0失败 1成功</returns>
        public string SaveRemoveCount(Utility.TaskType TaskType, string serial, bool Ismove, string palmno, string loginid)
        {
            // The 0 or 1 result is simply whatever text the service returns. For example, a JSON
            // reply "1" arrives as 1 once the quotes are stripped, and nothing here converts it to
            // a number.
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/SaveRemoveCount?serial=" + EscapeQueryValue(serial) + "&Ismove=" + Ismove + "&palmno=" + EscapeQueryValue(palmno) + "&loginid=" + EscapeQueryValue(loginid);
            return HttpService.GetUrlString(url);
        }

        /// <summary>
        /// 批量保存拿货的关闭窗术
        /// </summary>
        /// <param name="LoginId">登录人</param>
        /// <param name="PalmNo">手持号</param>
        /// <returns></returns>
        public string SaveAllRemoveTask(string LoginId, string PalmNo, Utility.TaskType pdtype)
        {
            // Saves every task for one login and handheld in a single request, while
            // SaveRemoveCount saves one serial at a time.
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/SaveAllRemoveTask?LoginId=" + EscapeQueryValue(LoginId) + "&PalmNo=" + EscapeQueryValue(PalmNo);
            return HttpService.GetUrlString(url);
        }

        private static string EscapeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
