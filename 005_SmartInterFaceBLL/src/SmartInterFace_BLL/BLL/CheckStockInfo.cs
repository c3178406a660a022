/*
 * Wraps stock-count calls on Pelvalio_Android_PDAService. Each method builds a URL from
 * Utility.WebServiceUrl, the service path, the method name and escaped query values, passes it to
 * HttpService, and returns the table, string or bool it yields. Bill lists are mapped to
 * TallyingBillMod rows and bill details to TallyingBillDetailMod rows. No state is kept between
 * calls.
 */
using System;
using System.Data;
using telbenix.common;

namespace SmartInterFace_BLL.BLL
{
    public sealed class CheckStockInfo : CheckStock
    {
        #region 单据盘点
        /// <summary>
        /// 单据盘点
        /// </summary>
        /// <param name="depid">库房</param>
        /// <returns></returns>
        public DataTable CheckStockBill(string depid)
        {
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/CheckStockBill?depid=" + EscapeQueryValue(depid);

            return HttpService.GetUrlDataTable<PrivaLia.TallyingBillMod>(ResultBuyDealUrl);
        }
        /// <summary>
        /// 单据盘点
        /// </summary>
        /// <param name="depid">库房</param>
        /// <returns></returns>
        public DataTable CheckStockBillPro(string depid)
        {
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/CheckStockBill?depid=" + EscapeQueryValue(depid);

            // This builds exactly the same CheckStockBill URL as CheckStockBill, so the two
            // methods send identical requests. A change to one is not picked up by the other.
            return HttpService.GetUrlDataTable<PrivaLia.TallyingBillMod>(ResultBuyDealUrl);
        }
        #endregion
        #region 单据盘点配件明细
        /// <summary>
        /// 单据盘点
        /// </summary>
        /// <param name="depid">库房</param>
        /// <returns></returns>
        public DataTable BillDetial(string buyno, string depid)
        {
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/BillDetial?buyno=" + EscapeQueryValue(buyno) + "&depid=" + EscapeQueryValue(depid);

            DataTable dt = HttpService.GetUrlDataTable<PrivaLia.TallyingBillDetailMod>(ResultBuyDealUrl);
            // A fixed name is set only on a non-null table, so callers can rely on "Table"
            // whatever name GetUrlDataTable chose. A null result is returned as null.
            if (dt != null)
                dt.TableName = "Table";
            return dt;
        }
        /// <summary>
        /// 单据盘点
        /// </summary>
        /// <param name="depid">库房</param>
        /// <returns></returns>
        public DataTable BillDetialPro(string Accid, string depid)
        {
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/BillDetialPro?Accid=" +EscapeQueryValue(Accid) + "&depid=" + EscapeQueryValue(depid);

            // Unlike BillDetial, this leaves the table name as GetUrlDataTable set it.
            return HttpService.GetUrlDataTable<PrivaLia.TallyingBillDetailMod>(ResultBuyDealUrl);
        }
        #endregion
        #region 盘点库存
        /// <summary>
        /// 盘点库存
        /// </summary>
        /// <returns></returns>
        public void inventory(string buyserial,string buyno,string checkedcount,string LoginID)
        {
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/inventory?buyserial=" +EscapeQueryValue(buyserial)+"&buyno="+EscapeQueryValue(buyno)+"&checkedcount="+EscapeQueryValue(checkedcount)+ "&LoginID=" + EscapeQueryValue(LoginID);

            // The reply string is dropped, so this method gives the caller no result to check.
            HttpService.GetUrlString(ResultBuyDealUrl);
        }
        #endregion
        #region 盘点核实
        /// <summary>
        /// 盘点核实
        /// </summary>
        /// <param name="BuySerial">盘点编号</param>
        /// <param name="checkdcount">已到数量</param>
        /// <returns></returns>
        public bool InventoryProving(string BuySerial, int checkdcount)
        {
            //拼写Url地址
            string ResultBuyDealUrl = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/InventoryProving?BuySerial=" + EscapeQueryValue(BuySerial) + "&checkdcount=" + checkdcount;

            // checkdcount is an int appended as plain digits, so 3 gives "&checkdcount=3", while
            // BuySerial is escaped.
            return HttpService.GetUrlBool(ResultBuyDealUrl);
        }
        #endregion

        /// <summary>
        /// Maps null to an empty string so that Uri.EscapeDataString, which throws on null, is
        /// never called with null.
        /// </summary>
        private static string EscapeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
