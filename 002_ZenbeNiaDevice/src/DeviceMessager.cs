/*
 * Abstract base that lets subclasses report status text. ShowMessage stores the latest message,
 * which Message returns, and raises ShowMessageEvent with it when there are subscribers.
 */
namespace ZenbeNia.Device
{
    /// <summary>
    /// 设备消息通知
    /// </summary>
    public abstract class DeviceMessager
    {
        private ShowMessageHandler showmsg;
        public event ShowMessageHandler ShowMessageEvent
        {
            add { showmsg += value; }
            remove { showmsg -= value; }
        }
        private string msg = string.Empty;
        protected void ShowMessage(string msg)
        {
            this.msg = msg;
            // With no subscribers the delegate is null, so the message is still stored but no
            // event is raised.
            if (showmsg != null)
                showmsg(msg);
        }
        protected string Message
        {
            get { return msg; }
        }
    }
}
