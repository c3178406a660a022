namespace SmartInterFace_BLL
{
    /// <summary>
    /// 登录及相关处理
    /// </summary>
    public interface Interface_Login
    {
        /// <summary>
        /// 登录功能
        /// </summary>
        bool CheckLogin(string UserName, string PassWord);

        /// <summary>
        /// 检查当前PDA上硬件是否达方要求
        /// </summary>
        /// <returns>返回一组时钟，电池信息，内存信息</returns>
        string CheckDevice();

        /// <summary>
        /// 更新配置文件（应用启动）
        /// </summary>
        void SaveXmlData();

        /// <summary>
        /// 检查桌面是否有相应的快捷方式，若没有，就创建之
        /// </summary>
        void Shortcut();

        /// <summary>
        /// 重置登录用户及当前pocket注册码 
        /// </summary>
        void ChangUser(string PalmNo, string LoginID,string depid);

        /// <summary>
        /// 获取PDA的版本号
        /// </summary>
        string PDAStandard();

        /// <summary>
        /// 获取PDA校验码
        /// </summary>
        string PDAScanCheck();
    }
}
