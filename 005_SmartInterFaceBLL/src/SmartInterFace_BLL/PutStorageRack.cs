using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    /// PDA上架
    /// </summary>
    public interface PutStorageRack
    {
        /// <summary>
        /// 获取上架的数据 根据pda的code 用户id 类型
        /// </summary>
        /// <param name="palmno">pda的code</param>
        /// <param name="longinID">用户ID</param>
        /// <returns>返回一个经过验证过的上架列表</returns>
        DataTable GetPutStorageRackData(string palmno, string longinID);

        /// <summary>
        /// 修改数量
        /// </summary>
        /// <param name="serial">唯一标识</param>
        /// <param name="dealcount">修改后的数量</param>
        /// <param name="palmno">PDA机器码</param>
        /// <param name="loginid">当前登录用户</param>
        string UpdataCountOnsale(string serial, string dealcount, string palmno, string loginid);

        /// <summary>
        /// 对上架结果保存
        /// </summary>
        /// <param name="serial">任务表头的唯一性标识</param>
        string SavaOnsale(string serial);
    }
}
