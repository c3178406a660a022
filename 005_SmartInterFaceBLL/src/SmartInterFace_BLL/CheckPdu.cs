using System.Data;

namespace SmartInterFace_BLL
{
    /// <summary>
    /// 放款单确认
    /// </summary>
    public interface CheckPdu
    {
        /// <summary>
        /// 获取PDU清单
        /// </summary>
        /// <param name="senddep">配送中心ID</param>
        /// <returns>返回放款单集合</returns>
        DataTable GetSendbatch(string senddep);

        /// <summary>
        /// 根据存包单号查包裹
        /// </summary>
        /// <param name="packboxno">存包单号</param>
        /// <returns>根据存包单号所有的包裹列表</returns>
        DataTable GetBoxCountByNo(string packboxno);

        /// <summary>
        /// 放款单通过存包单号核对包裹
        /// </summary>
        /// <param name="unitesendboxserial">放款单唯一性标识</param>
        /// <param name="packboxno">存包单号</param>
        /// <returns>返回核对的结果</returns>
        DataTable GetBoxCountByNoCheck(string unitesendboxserial, string packboxno);

        /// <summary>
        /// 放款单通过放款单唯一标识查包裹
        /// </summary>
        /// <param name="unitesendboxserial">放款单唯一性标识</param>
        DataTable GetboxCountByTow(string unitesendboxserial);

        /// <summary>
        /// 在包裹单里核对存包单号与包裹
        /// </summary>
        /// <param name="packboxno">存包单号</param>
        /// <returns>返回确认结果</returns>
        string UpdateBoxCountByNo(string packboxno);

        /// <summary>
        /// 把放款单加入放款批次里
        /// </summary>
        /// <param name="sendboxserial">放款单号</param>
        /// <param name="sendbatchno">放款批次号</param>
        /// <param name="addcarriage">是否是短驳</param>
        /// <param name="loginid">当前登录用户</param>
        /// <returns>返回加入结果“加入成功”，或失败报错误通知</returns>
        string updatesend_AddtoSendbatch(int sendboxserial, string sendbatchno, string addcarriage, string loginid);

        /// <summary>
        /// 放款单回款记录
        /// </summary>
        bool InputMoney(int sendboxserial, bool Isunitesendboxserial);

    }

}
