using System.Web;
using PrivaLia;
using telbenix.common;
using System.Data;

namespace SmartInterFace_BLL.BLL
{
    /// <summary>
    /// 入库确认接口
    /// </summary>
    public sealed class ZCStockUpInfo : ZCStockUp
    {
        /// <summary>
        /// 单独存储入库接口
        /// </summary>
        /// <param name="depid">地区名称</param>
        /// <param name="fittingscodingItem">配件编码</param>
        /// <returns></returns>
        public DataSet GetZCStockUpData(string depid, string fittingscodingItem)
        {
            return UserLogin.ws.GetZCStockUpData(depid, fittingscodingItem);
        }
    }
}
