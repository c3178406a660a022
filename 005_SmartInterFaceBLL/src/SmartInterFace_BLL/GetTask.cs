using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    /// Get接口通用
    /// </summary>
    public interface GetTask
    {
        /// <summary>
        /// 获取PDA机器码的数量
        /// </summary>
        /// <param name="palmno">PDA机器码</param>
        /// <param name="loginid">当前登录的帐户</param>
        /// <param name="depid">当前登录机构的ID</param>
        /// <returns>返回此PDA的数量</returns>
        DataTable GetTaskCount(string palmno, string loginid, string depid);

        /// <summary>
        /// 根据条件对中间表crm_maint_SysTaskSerial对任务单进行操作
        /// </summary>
        /// <param name="moditype">取消任务、接收任务、提交任务</param>
        /// <param name="serial">唯一值标识</param>
        /// <param name="palmno">PDA机器码</param>
        /// <param name="status">收到任务后的状态</param>
        /// <returns>返回操作结果</returns>
        string SysTaskConnect(Utility.Moditype moditype, string serial, string palmno, Utility.IsTaskRecv status);

        /// <summary>
        /// 获取任务列表实现方式
        /// </summary>
        /// <param name="palmno">PDA机器码</param>
        /// <param name="depid">当前机构ID</param>
        /// <returns>返回选取的结果</returns>
        string StockTask(string palmno, string depid);
    }
}
