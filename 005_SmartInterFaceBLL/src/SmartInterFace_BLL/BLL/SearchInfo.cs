/*
 * Looks up parts and counting tasks by building GET URLs for the service endpoints and handing
 * them to HttpService. HttpService deserializes the JSON list and builds a DataTable whose columns
 * come from the model type given. Utility.WebServiceUrl must be set before any call.
 */
using PrivaLia;
using System;
using System.Data;
using telbenix.common;

namespace SmartInterFace_BLL.BLL
{
    /// <summary>
    /// 查询信息
    /// </summary>
    public sealed class SearchInfo : SearchFit
    {

        /// <summary>
        /// 根据库位编码查询配件信息
        /// </summary>
        /// <param name="WarehouseCode">库位编码</param>
        /// <param name="depid"></param>
        /// <param name="Isinventory"></param>
        /// <returns></returns>
        public DataTable SearchByWareCode(string WarehouseCode, string depid,bool Isinventory)
        {
            // The text arguments are escaped for the query string; the bool is written by its
            // ToString form, True or False.
            string url = Utility.WebServiceUrl+ "Pelvalio_Android_PDAService.svc/SearchByWareCode?WarehouseCode=" + EscapeQueryValue(WarehouseCode) + "&depid=" + EscapeQueryValue(depid) + "&Isinventory=" + Isinventory;
            // Returns null when the service sends an empty body; otherwise the table has one row
            // per SearchInfoMod.
            return HttpService.GetUrlDataTable<SearchInfoMod>(url);
        }

        /// <summary>
        /// 根据配件编码查询配件信息
        /// </summary>
        /// <param name="fittingscoding"></param>
        /// <returns></returns>
        public DataTable SerchbyFittingCoding(string fittingscoding, string depid)
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/SerchbyFittingCoding?fittingscoding=" + EscapeQueryValue(fittingscoding)+"&depid="+EscapeQueryValue(depid);
            // Columns here come from MoveWarehouseMod, not SearchInfoMod, so this table has a
            // different shape from the bin lookup.
            return HttpService.GetUrlDataTable<MoveWarehouseMod>(url);
        }

        /// <summary>
        /// 根据手持号查询盘点单信息
        /// </summary>
        /// <param name="PalmNo"></param>
        /// <returns></returns>
        public DataTable GetCheckTaskDataByPalm(string PalmNo)
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetCheckTaskDataByPalm?PalmNo=" + EscapeQueryValue(PalmNo);
            DataTable dt = HttpService.GetUrlDataTable<SearchInfoMod>(url);
            // GetUrlDataTable returns null on an empty reply, so the check must come before the
            // table is named "Table".
            if (dt != null)
                dt.TableName = "Table";
            return dt;

        }

        private static string EscapeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
