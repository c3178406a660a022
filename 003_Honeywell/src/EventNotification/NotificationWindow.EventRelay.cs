using System;
using System.Windows.Forms;

namespace Honeywell.EventNotification
{
public partial class NotificationWindow
{
    /// <summary>
    /// Relays a device event from the event thread to DeviceEvent.
    /// </summary>
    private void DoPDTEvent(object sender, PDTEventArgs e)
    {
        MsgQueueData none = new MsgQueueData();
        Relay(new DeviceEventArgs(new DeviceEventMsg(e.PDTEventResults.type, e.PDTEventResults.message, none)));
    }

    /// <summary>
    /// Relays a power broadcast from the queue thread to DeviceEvent.
    /// </summary>
    private void DoMsgQue(object sender, DeviceEventArgs e)
    {
        Relay(e);
    }

    /// <summary>
    /// Raises DeviceEvent on the form's thread when the form is a control, else on this thread.
    /// </summary>
    private void Relay(DeviceEventArgs e)
    {
        if (DeviceEvent == null)
            return;
        Control c = form as Control;
        if (c != null && c.IsHandleCreated && c.InvokeRequired)
            c.Invoke(new DeviceEventHandler(myDelegate), new object[] { this, e });
        else
            myDelegate(this, e);
    }
}
}
