namespace SmartInterFace_BLL
{
    /// <summary>
    /// PDA自动更新客户端
    /// </summary>
    public interface UpdateSoft
    {
        /// <summary>
        /// 获取PDA的版本号
        /// </summary>
        string[] GetPdaVersion();
    }
}
