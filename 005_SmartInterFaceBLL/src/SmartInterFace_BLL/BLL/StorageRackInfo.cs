/*
 * Wraps put-away calls on Pelvalio_PutAway_PDAService. Each method builds a URL from
 * Utility.WebServiceUrl, the service path, the method name and escaped query values, passes it to
 * HttpService, and returns the table or reply string. The class holds no state between calls.
 */
using System;
using System.Data;
using telbenix.common;

namespace SmartInterFace_BLL.BLL
{
    public sealed class StorageRackInfo: PutStorageRack
    {
        #region 获取该盘单下所有配件(锁单情况下)
        /// <summary>
        /// 获取该盘单下所有配件(锁单情况下)
        /// </summary>
        /// <param name="palmno">盘单号</param>
        /// <param name="longinID">登陆名</param>
        /// <returns></returns>
        public DataTable GetPutStorageRackData(string palmno, string longinID)
        {
            //拼写Url地址
            string GetUrl = Utility.WebServiceUrl + "Pelvalio_PutAway_PDAService.svc/GetPutStorageRackData?palmno="
                + EscapeQueryValue(palmno) + "&longinID=" + EscapeQueryValue(longinID);

            // Rows are mapped as PutAwayMod, and longinID is the query name exactly as written.
            return HttpService.GetUrlDataTable<PrivaLia.PutAwayMod>(GetUrl);
        }
        #endregion
        #region 获取该盘单下的送货单锁单修改数量
        /// <summary>
        /// 获取该盘单下的送货单锁单修改数量
        /// </summary>
        /// <param name="serial">送货单serial</param>
        /// <param name="dealcount">数量</param>
        /// <param name="palmno">盘单号</param>
        /// <param name="loginid">登陆名</param>
        /// <returns></returns>
        public string UpdataCountOnsale(string serial, string dealcount,string palmno,string loginid)
        {
            //拼写Url地址
            string GetUrl = Utility.WebServiceUrl + "Pelvalio_PutAway_PDAService.svc/UpdataCountOnsale?serial=" + EscapeQueryValue(serial) + "&dealcount=" + EscapeQueryValue(dealcount)
                + "&palmno=" + EscapeQueryValue(palmno) + "&loginid=" + EscapeQueryValue(loginid);

            // dealcount travels as an escaped string, so whatever number format the caller chooses
            // reaches the service unchanged.
            return HttpService.GetUrlString(GetUrl);
        }
        #region 获取该盘单下的出库解锁
        /// <summary>
        /// 获取该盘单下的出库解锁
        /// </summary>
        /// <returns></returns>
        public string SavaOnsale(string serial)
        {
            //拼写Url地址
            string GetUrl = Utility.WebServiceUrl + "Pelvalio_PutAway_PDAService.svc/SavaOnsale?serial=" + EscapeQueryValue(serial);

            // Only the serial is sent, and the reply text is returned for the caller to read.
            return HttpService.GetUrlString(GetUrl);
        }

        #endregion
        #endregion

        /// <summary>
        /// Null becomes an empty value, so a null serial gives "serial=" instead of an exception
        /// from Uri.EscapeDataString.
        /// </summary>
        private static string EscapeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
