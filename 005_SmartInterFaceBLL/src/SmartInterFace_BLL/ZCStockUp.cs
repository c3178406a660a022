using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    ///  自动补货
    /// </summary>
    public interface ZCStockUp
    {
        /// <summary>
        /// 获取自动补货的数据
        /// </summary>
        /// <param name="depid">机构id</param>
        /// <param name="fittingscodingItem"> 商品编码</param>
        /// <returns>返回自动补货列表</returns>
        DataSet GetZCStockUpData(string depid, string fittingscodingItem);
    }
}
