using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    /// PDA签收、盘点
    /// </summary>
    public interface TakeStock
    {
        /// <summary>
        /// PDA签收和盘点获取岗位任务
        /// </summary>
        /// <param name="palmno">PDA的机器码</param>
        /// <param name="pdtype">类型（签收、上架）</param>
        /// <param name="depid">机构的ID</param>
        /// <param name="IsCheckType">校验类型</param>
        /// <returns>获取的岗位列表</returns>
        DataTable GetSTakeStockData(string palmno, string pdtype, string depid, Utility.IschekType IsCheckType);

        /// <summary>
        /// 获取返货类型
        /// </summary>
        /// <returns>返回返货类型</returns>
        DataTable GetRemarktype();

        /// <summary>
        /// 获取当前的系统时间
        /// </summary>
        /// <returns>系统时间的字符串</returns>
        string GetServerTime();

        /// <summary>
        /// PDA签收盘点
        /// </summary>
        /// <param name="TaskType">类型（签收、盘点）</param>
        /// <param name="serial">唯一值标识</param>
        /// <param name="pdcount">数量</param>
        /// <param name="remarktype">备注</param>
        /// <param name="palmno">PDA机器码</param>
        /// <param name="loginid">当前登录的用户</param>
        /// <returns>结果的字符串</returns>
        string UpPdTaskCheck(Utility.PDTaskCheckType TaskType, string serial, string pdcount, string remarktype, string palmno, string loginid);

        /// <summary>
        /// PDA单个确认待签收条码
        /// </summary>
        /// <param name="serial">唯一值标识</param>
        /// <param name="LoginId">当前登录用户</param>
        /// <param name="depid">当前机构的ID</param>
        /// <returns>操作结果</returns>
        string SaveTask(string serial, string LoginId, string depid);

        /// <summary>
        /// 全部确认待签收条码
        /// </summary>
        /// <param name="LoginId">用户ID</param>
        /// <param name="palmno">PDAcode</param>
        /// <param name="pdtype">类型（下架或移位）</param>
        /// <returns>返回操作的结果（确认成功或失败）</returns>
        string SaveAllTask(string LoginId, string palmno, Utility.TaskType pdtype);

    }
}
