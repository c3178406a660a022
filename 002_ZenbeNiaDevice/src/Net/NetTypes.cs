/*
 * Callback shapes for network change, signal-class and raw Wi-Fi level notices, plus
 * SemaphoreType, the signal classes ordered from none to very high.
 */
namespace ZenbeNia.Device.Net
{
    public delegate void NetworkMessageHandler();

    public delegate void NetworkSemaphoreHandler(SemaphoreType semaphore);

    public delegate void WIFISemaphoreHandler(int level);

    /// <summary>
    /// 信号强度
    /// </summary>
    public enum SemaphoreType
    {
        NoConnect,
        xLow,
        Low,
        Normal,
        xHigh
    }
}
