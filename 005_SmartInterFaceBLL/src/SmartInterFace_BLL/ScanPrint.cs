namespace SmartInterFace_BLL
{
    /// <summary>
    /// PDA扫描相关
    /// </summary>
    public interface ScanPrint
    {
        /// <summary>
        /// 获取贴条scan和carry的类型
        /// </summary>
        /// <param name="Code">条码号</param>
        /// <param name="ScanCheck">扫描者的校验码</param>
        void GetSacnType(ref string Code, string ScanCheck);

        /// <summary>
        /// 简码和逗号的解密解码功能
        /// </summary>
        /// <param name="code">通知条码</param>
        /// <param name="ScanCheck">扫描者的校验码</param>
        void CheckBarcode(ref string code, string ScanCheck);
    }
}
