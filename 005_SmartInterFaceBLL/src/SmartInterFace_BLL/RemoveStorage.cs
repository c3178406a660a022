using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    /// PDA下架
    /// </summary>
    public interface RemoveStorage
    {
        /// <summary>
        /// PDA获取下架或移位的数据 根据pda的code和类型
        /// </summary>
        /// <param name="palmno">pda的code</param>
        /// <param name="pdtype">类型（下架或移位）</param>
        DataTable GetRemoveStorage(string palmno, Utility.TaskType pdtype);

        /// <summary>
        /// 保存PDA待下架的记录
        /// </summary>
        /// <param name="TaskType">类型（下架或移位）</param>
        /// <param name="serial">唯一标识</param>
        /// <param name="Ismove">是否移位</param>
        /// <param name="palmno">PDA机器码</param>
        /// <param name="loginid">当前登录用户</param>
        string SaveRemoveCount(Utility.TaskType TaskType, string serial, bool Ismove, string palmno, string loginid);

        /// <summary>
        /// 保存PDA下架单子的记录
        /// </summary>
        /// <param name="LoginId">当前登录的用户</param>
        /// <param name="PalmNo">当前PDA的机器码</param>
        /// <param name="pdtype">类型（下架或移位）</param>
        string SaveAllRemoveTask(string LoginId, string PalmNo, Utility.TaskType pdtype);
    }
}
