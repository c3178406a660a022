using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    /// 效费任务处理铺商品接口
    /// </summary>
    public interface CheckWareHouse
    {
        /// <summary>
        /// 获取这台PDA绑定的货位号
        /// </summary>
        /// <param name="palmno">PDA的机器码</param>
        /// <param name="SiftType">搜索的类型（待处理商品，已处理商品，待发商品）</param>
        /// <returns>返回查询结果</returns>
        DataTable GetCheckWareHouse(string palmno, Utility.checkWareHouseType SiftType);

        /// <summary>
        /// 更新头部任务状态
        /// </summary>
        /// <param name="serial">此条数据唯一标识</param>
        /// <param name="fitstatus">状态（待处理商品，已处理商品，待发商品）</param>
        /// <param name="palmno">PDA机器码</param>
        /// <param name="loginid">当前登录用户</param>
        /// <param name="remark">调备注，这里就是备注</param>
        /// <param name="maxcount">校正的数量，指此时此次盘点的数量</param>
        string UpdateCheckStatus(string serial, Utility.checkWareHousefitstatus fitstatus, string palmno, string loginid, string remark, string maxcount);

        /// <summary>
        /// 移货位
        /// </summary>
        /// <param name="fittingscoding">商品电子标签码</param>
        /// <param name="newwarehouse">新的货位号</param>
        /// <param name="loginid">当前登录的用户</param>
        /// <param name="palmno">PDA机器码</param>
        /// <param name="depid">当前登录机构ID</param>
        /// <returns>返回更改的结果</returns>
        string MoveWare(string fittingscoding, string newwarehouse, string loginid, string palmno, string depid);

        /// <summary>
        /// 检查新的货位号是否存在
        /// </summary>
        /// <param name="newwarehouse">货位号</param>
        /// <param name="depid">机构id</param>
        /// <returns>成功true，失败false</returns>
        bool CheckNewhouseCode(string newwarehouse, string depid);

        /// <summary>
        /// 返回确认的盘点单
        /// </summary>
        /// <param name="serial">任务头部的ID</param>
        /// <param name="palmno">PDA机器码</param>
        /// <param name="loginid">当前登录的ID</param>
        /// <returns>返回PDA的操作</returns>
        string SaveTaskCheckWareHouse(string serial, string palmno, string loginid);
    }
}
