using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    /// PDA盘点
    /// </summary>
    public interface CheckStock
    {
        /// <summary>
        /// 根据当前登录机构的ID查询这部分机构的所有采购单
        /// </summary>
        /// <param name="depid">当前登录机构的ID</param>
        /// <returns>返回该机构的所有采购单列表</returns>
        DataTable CheckStockBill(string depid);

        /// <summary>
        /// 根据当前登录机构的ID查询这部分机构的所有采购单
        /// </summary>
        /// <param name="depid">当前登录机构的ID</param>
        /// <returns>返回该机构的所有采购单列表</returns>
        DataTable CheckStockBillPro(string depid);

        /// <summary>
        /// 根据采购单号和机构ID查询采购单详情
        /// </summary>
        /// <param name="buyno">采购单号</param>
        /// <param name="depid">机构ID</param>
        /// <returns>返回采购单详情列表</returns>
        DataTable BillDetial(string buyno, string depid);

        /// <summary>
        /// 根据采购单号和机构ID查询采购单详情
        /// </summary>
        /// <param name="Accid">采购单号</param>
        /// <param name="depid">机构ID</param>
        /// <returns>返回采购单详情列表</returns>
        DataTable BillDetialPro(string Accid, string depid);

        /// <summary>
        /// 更新盘点任务的状态
        /// </summary>
        /// <param name="buyserial">此任务的唯一标识</param>
        /// <param name="buyno">采购单号</param>
        /// <param name="checkedcount">校验过的数量</param>
        /// <param name="LoginID">当前用户</param>
        void inventory(string buyserial, string buyno, string checkedcount, string LoginID);

        /// <summary>
        /// 判断这个商品是否进行过盘点
        /// </summary>
        /// <param name="BuySerial">购进表唯一标识</param>
        /// <param name="checkdcount">实际验证数量</param>
        bool InventoryProving(string BuySerial, int checkdcount);

    }
}
