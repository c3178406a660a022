using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    ///  PDA补货上架接口
    /// </summary>
    public interface StockUp
    {
        /// <summary>
        /// 获取补货记录
        /// </summary>
        /// <param name="OrderType">订单类型</param>
        /// <param name="palmno">pda机器码</param>
        /// <param name="depid">机构id</param>
        /// <returns>任务集合</returns>
        DataSet GetTakeBillandStockData(string palmno, Utility.OrderType OrderType, string depid);


        /// <summary>
        /// 保存PDA补货传来的记录
        /// </summary>
        /// <param name="dealcount">处理的数量</param>
        /// <param name="loginid">当前登录用户</param>
        /// <param name="serial">唯一标识</param>
        /// <param name="depid">当前机构id</param>
        void UpdataStockCount(string dealcount, string loginid, string serial, string depid);

        /// <summary>
        /// 对补货上架的单子保存入库前验证
        /// </summary>
        /// <param name="billno">补货单号</param>
        /// <param name="stocktype">订单类型</param>
        /// <param name="fittingscoding">电子标签码</param>
        /// <param name="serial">任务头部唯一性标识</param>
        string SaveStockUp(string billno, string stocktype, string fittingscoding, string serial);

    }
}
