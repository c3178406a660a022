using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    /// PDA查询
    /// </summary>
    public interface SearchFit
    {
        /// <summary>
        /// 根据货位号查询
        /// </summary>
        /// <param name="WarehouseCode">货位号</param>
        /// <param name="depid">机构的ID</param>
        /// <param name="Isinventory">是否盘点查询</param>
        /// <returns>返回的查询结果</returns>
        DataTable SearchByWareCode(string WarehouseCode, string depid, bool Isinventory);

        /// <summary>
        /// 根据商品电子标签码查询
        /// </summary>
        /// <param name="fittingscoding">商品电子标签码</param>
        /// <param name="depid">机构的ID</param>
        /// <returns>返回的查询结果</returns>
        DataTable SerchbyFittingCoding(string fittingscoding, string depid);

        /// <summary>
        /// 获取效费上的盘点任务的货位 
        /// </summary>
        /// <param name="PalmNo">PDA的机器码</param>
        DataTable GetCheckTaskDataByPalm(string PalmNo);
    }
}
