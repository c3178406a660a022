/*
 * Implements the login interface against the PDA web service. CheckLogin sends the username and
 * password as query parameters and returns the boolean reply, and ChangUser reports a user switch
 * and discards the reply. PDAStandard and PDAScanCheck return service text with every double quote
 * removed, CheckDevice always returns an empty string, and SaveXmlData and Shortcut do nothing.
 * The static ws field is shared by all instances and is what ZCStockUpInfo calls, so it must be
 * assigned before that call or it throws a NullReferenceException.
 */
using System;
using System.Web;
using telbenix.common;
namespace SmartInterFace_BLL.BLL
{
    /// <summary>
    /// 用户操作类
    /// </summary>
    public sealed class UserLogin : Interface_Login
    {
        public static WS_PDA.Service  ws;
        public UserLogin()
        { }

        #region Interface_Login

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="PassWord"></param>
        /// <returns></returns>
        public bool CheckLogin(string UserName, string PassWord)
        {
            // Both values are percent-encoded, so characters such as & or # in a password reach
            // the service intact.
            bool loginvlue = HttpService.GetUrlBool(Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/CheckLogin?username=" + EscapeQueryValue(UserName) + "&pwd=" + EscapeQueryValue(PassWord));
            return loginvlue;
        }

        /// <summary>
        /// 获取手持机唯一标识
        /// </summary>
        /// <returns></returns>
        public string CheckDevice()
        {
            return "";
        }

        /// <summary>
        /// 登录成功后保存用户信息到XML数据库
        /// </summary>
        public void SaveXmlData()
        { }

        public void Shortcut()
        { }

        /// <summary>
        /// 切换用户
        /// </summary>
        /// <param name="PalmNo"></param>
        /// <param name="LoginID"></param>
        public void ChangUser(string PalmNo, string LoginID, string depid)
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/ChangUser?PalmNo=" + EscapeQueryValue(PalmNo) + "&LoginID=" + EscapeQueryValue(LoginID) + "&depid=" + EscapeQueryValue(depid);
            HttpService.GetUrlString(url);
        }

        private static string EscapeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }


        /// <summary>
        /// 物流服务信息 应用于客户端
        /// </summary>
        /// <returns></returns>
        public string PDAStandard()
        {
            var PDAStandardurl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/PDAStandard";
            // Stripping every double quote turns a quoted reply such as "abc" into abc, and quotes
            // inside the value are dropped as well.
            return HttpService.GetUrlString(PDAStandardurl).Replace("\"", "");
        }

        /// <summary>
        /// 物流服务信息 应用于客户端
        /// </summary>
        /// <returns></returns>
        public string PDAScanCheck()
        {
            var PDAScanCheckurl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/PDAScanCheck";
            return HttpService.GetUrlString(PDAScanCheckurl).Replace("\"", "");
        }


        #endregion
    }
}
