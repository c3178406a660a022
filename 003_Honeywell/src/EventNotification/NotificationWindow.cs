using System;
using Microsoft.WindowsCE.Forms;

namespace Honeywell.EventNotification
{
public partial class NotificationWindow : MessageWindow
{
    private EventThread eventThread;
    public object form;
    private QueueThread queThread;
    public event DeviceEventHandler DeviceEvent;

    private const int WM_NOTIFY = 0x004E;

    public class NMhdr
    {
        public IntPtr hwndFrom = IntPtr.Zero;
        public int idFrom;
        public int code;
        public NMhdr(int val)
        {
            this.idFrom = val;
            this.code = val;
        }
    }
    /// <summary>
    /// Constrcutor to bind the Window to the form
    /// This object will be permanent until the form closes
    /// and the event monitor is stopped.
    ///
	/// Name:     NotificationWindow
    /// @param    f    - form window handle
    /// @return   VOID
    /// @throws   NONE
    /// Description: Construction
    /// Notes: To invoke the "on" event handlers, they need to be protected member
    ///        functions in the WinMessage.
    /// </summary>
    /// <param name="f"></param>
    public NotificationWindow(object f)
    {
        form = f;
    }

    /// <summary>
    /// Creates the forward to the Form event handler
    ///
	/// Name:        myDelegate
    /// @param       DeviceEventArgs e - Fields: new usr device state
    /// @return      VOID
    /// @throws      NONE
    //  Description: Relay the device event to the form
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void myDelegate(object sender, DeviceEventArgs e)
    {
        DeviceEvent(sender, e);
    }

    /// <summary>
    /// If not already created, creates an instance of the background thread
    /// and creates an instance of the queue thread.
    /// Invokes both threads to wait for device events.
    ///
	/// Name:        StartEventMonitor
    /// @param       list - the events to monitor
    /// @return      VOID
    /// @throws      NONE
    //  Description: Starts the background thread and queue thread
    /// </summary>
    /// <param name="list"></param>
    public void StartEventMonitor(PDTEventList list)
    {
        if (eventThread == null)
        {
            eventThread = new EventThread(list);
            eventThread.PDTEvent += new PDTEventHandler(DoPDTEvent);
        }
        eventThread.StartEventMonitor();

        if (queThread == null)
        {
            queThread = new QueueThread(list);
            queThread.MsgQueueEvent += new MsgQueueEventHandler(DoMsgQue);
        }
        queThread.StartEventMonitor();
    }

    /// <summary>
    /// If thread instances exist, ask them to stop monitoring
    /// 
    /// Name:        StopEventMonitor
    /// @param       NONE
    /// @return      VOID
    //  Description: Stop monitoring events and background thread
    /// </summary>
    public void StopEventMonitor()
    {
        if (eventThread != null)
        {
            eventThread.StopEventMonitor();
        }
        if (queThread != null)
        {
            queThread.StopEventMonitor();
        }
    }
}
}
