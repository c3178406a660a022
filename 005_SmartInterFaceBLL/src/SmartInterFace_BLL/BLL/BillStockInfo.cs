/*
 * Wraps three inbound-confirmation calls to the PDA web service. Each call is built as a GET URL
 * on Utility.WebServiceUrl, with every string argument percent-encoded by EscapeQueryValue.
 * GetTakeBillandStockData makes two requests, detail rows mapped through StockUpMod and bill
 * numbers through StockUpBillnoMod, and returns both in one DataSet; only the detail request sends
 * depid. UpdataStockCount sends feedback and discards the reply, while SaveStockUp returns the
 * service's reply text.
 */
using System;
using System.Web;
using PrivaLia;
using telbenix.common;
using System.Data;
namespace SmartInterFace_BLL.BLL
{
    /// <summary>
    /// 入库确认
    /// </summary>
    public sealed class BillStockInfo : StockUp
    {
        /// <summary>
        /// 获取出库数据和单据头
        /// </summary>
        /// <param name="palmno"></param>
        /// <param name="OrderType"></param>
        /// <returns></returns>
        public DataSet GetTakeBillandStockData(string palmno, Utility.OrderType OrderType, string depid)
        {
            var Ordertype = (int)OrderType;
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetTakeBillandStockData?PalmNo=" + EscapeQueryValue(palmno) + "&OrderType=" + Ordertype + "&depid=" + EscapeQueryValue(depid);

            DataTable dt = HttpService.GetUrlDataTable<StockUpMod>(url);

            string Neturl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetTakeBillandStockBillno?PalmNo=" + EscapeQueryValue(palmno) + "&OrderType=" + Ordertype;

            DataTable dtOrderTyp = HttpService.GetUrlDataTable<StockUpBillnoMod>(Neturl);

            var ds = new DataSet();

            // The tables are added in this order, so callers find the detail at index 0 and the
            // bill numbers at index 1. Swapping these two lines swaps the indexes.
            ds.Tables.Add(dt);
            ds.Tables.Add(dtOrderTyp);

            return ds;
        }

        /// <summary>
        /// 反馈数量
        /// </summary>
        /// <param name="dealcount"></param>
        /// <param name="serial"></param>
        public void UpdataStockCount(string dealcount, string loginid, string serial, string depid)
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/UpdataStockCount?dealcount="+EscapeQueryValue(dealcount)+"&loginid="+EscapeQueryValue(loginid)+"&serial=" + EscapeQueryValue(serial) + "&depid=" +EscapeQueryValue(depid);
            HttpService.GetUrlString(url);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="billno"></param>
        /// <param name="stocktype"></param>
        /// <param name="fittingscoding"></param>
        /// <param name="serial"></param>
        /// <returns></returns>
        public string SaveStockUp(string billno, string stocktype, string fittingscoding, string serial)
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/SaveStockUp?billno=" + EscapeQueryValue(billno) + "&stocktype=" + EscapeQueryValue(stocktype) + "&fittingscoding=" + EscapeQueryValue(fittingscoding) + "&serial=" + EscapeQueryValue(serial);
            return HttpService.GetUrlString(url);
        }

        private static string EscapeQueryValue(string value)
        {
            // Null becomes an empty value, and characters such as & or = are encoded, so "a&b"
            // becomes "a%26b" and cannot split the query.
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
