/*
 * Fetches the latest app version info by calling GetPdaVersion and deserializing the JSON reply as
 * a string array.
 */
using PrivaLia;
using telbenix.common;

namespace SmartInterFace_BLL.BLL
{
    /// <summary>
    /// 升级
    /// </summary>
    public sealed class PDA_UpdataSoft : UpdateSoft
    {
        /// <summary>
        /// 获取最新版本信息
        /// </summary>
        /// <returns></returns>
        public string[] GetPdaVersion()
        {
            string url = Utility.WebServiceUrl + "Pelvalio_Android_PDAService.svc/GetPdaVersion";
            return HttpService.GetUrlStringArr(url);
        }

    }
}
