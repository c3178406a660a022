using System;
using System.Runtime.InteropServices;
using Honeywell.Logger;

namespace Honeywell.EventNotification
{
internal class QueueThread
{
    #region //***** Members *****

    private int QUEUE_SIZE = QUEUE_ENTRIES * (Marshal.SizeOf(typeof(POWER_BROADCAST)) + MAX_NAMELEN);

    System.Threading.Thread bkgThread;
    bool bRunning = false;
    PDTEventList list;

    public event MsgQueueEventHandler MsgQueueEvent;

    /// Logger
    static PDTTrace trace = new PDTTrace();

    #endregion

    #region  //***** Prototypes *****

    [DllImport("coredll", SetLastError = true)]
    static extern IntPtr CreateMsgQueue(string lpszName, ref MSGQUEUEOPTIONS lpOptions);

    [DllImport("coredll", SetLastError = true)]
    static extern bool ReadMsgQueue(IntPtr hMsgQ, byte[] lpBuffer, uint cbBufferSize, ref uint lpNumberOfBytesRead, uint dwTimeout, ref MessageQueueFlags pdwFlags);

    [DllImport("coredll", SetLastError = true)]
    static extern IntPtr RequestPowerNotifications(IntPtr hMsgQ, PowerBroadcastTypes flags);

    [DllImport("coredll", SetLastError = true)]
    static extern uint StopPowerNotifications(IntPtr hMsgQ);

    [DllImport("coredll", SetLastError = true)]
    static extern bool CloseMsgQueue(IntPtr hMsgQ);

    [DllImport("coredll.dll")]
    private static extern IntPtr LocalAlloc(uint flags, int cb);

    [DllImport("coredll.dll")]
    private static extern IntPtr LocalFree(IntPtr hMem);

    [DllImport("coredll", EntryPoint = "GetLastError")]
    public static extern int GetLastError();

    const int ERROR_TIMEOUT = 1460;
    const int WM_NOTIFY = 0x004E;
    const int GPTR = 0x40;
    // Could be up to 64 char
    const int MAX_NAMELEN = 200;
    // Size of the queue
    const int QUEUE_ENTRIES = 3;

    #endregion

    #region //***** QueueThread() *****

    /// <summary>
    /// Gets instance of the queue thread and sets up the monitoring list
    /// </summary>
    /// <param name="eList"></param>
    public QueueThread(PDTEventList eList)
    {
        list = eList;
    }
    
    #endregion
    
    #region  //***** ~QueueThread() *****
    /// <summary>
    /// Destroy the queue thread instance
    /// </summary>
	~QueueThread()
	{
        bkgThread = null;
	}
	
	#endregion

    #region //*****  MonitorEvents() *****

    /// <summary>
    /// Monitors the system event for the selected events in the PDTEventList.
    /// 
    /// Name:        MonitorEvents
    /// @param       void
    /// @return      VOID
    /// @throws      NONE
    /// Description: Creates the queue
    ///              Handles events from the queue
    /// Notes:       The messages that are supported for monitoring with taskbar Events List.
    ///              When the list is updated, the monitors will reflect the acutal events.
    /// </summary>
    public void MonitorEvents()
    {
        // Startup
        IntPtr hNotify = IntPtr.Zero;

        int lastErr = 0;

        MessageQueueFlags flags = 0;
        MSGQUEUEOPTIONS MsgQueOpt = new MSGQUEUEOPTIONS();
        byte[] MsgBuffer = new byte[QUEUE_SIZE];

        MsgQueOpt.dwSize = Marshal.SizeOf(typeof(MSGQUEUEOPTIONS));
        MsgQueOpt.dwFlags = 0;
        MsgQueOpt.dwMaxMessages = QUEUE_ENTRIES;
        MsgQueOpt.cbMaxMessage = Marshal.SizeOf(typeof(POWER_BROADCAST)) + MAX_NAMELEN;
        MsgQueOpt.bReadAccess = true;

        IntPtr hQueue = CreateMsgQueue(
            null,
            ref MsgQueOpt);
        if (hQueue == IntPtr.Zero)
        {
            lastErr = GetLastError();
            trace.WriteLine(string.Format("CreateMessageQueue ERROR:{0}", lastErr));
        }
        else
        {
            hNotify = RequestPowerNotifications(hQueue, PowerBroadcastTypes.PBT_POWERINFOCHANGE
                | PowerBroadcastTypes.PBT_POWERSTATUSCHANGE
                | PowerBroadcastTypes.PBT_RESUME
                | PowerBroadcastTypes.PBT_TRANSITION);
            if (hNotify == IntPtr.Zero)
            {
                lastErr = GetLastError();
                trace.WriteLine(string.Format("RequestPowerNotifications ERROR:{0}", lastErr));
            }
        }
        // Monitor all or just notify events depending up 'systemEventPowerBroadcast'
        while (bRunning && bkgThread == System.Threading.Thread.CurrentThread && hNotify != IntPtr.Zero)
        {
            uint bytesRead = 0;
            for (int i = 0; i < QUEUE_SIZE; i++)
            {
                MsgBuffer[i] = 0;
            }
            // Wait up to 500ms for messages so a stop request is noticed
            if (!ReadMsgQueue(hQueue, MsgBuffer, (uint)QUEUE_SIZE, ref bytesRead, 500, ref flags))
            {
                lastErr = GetLastError();
                if (lastErr == ERROR_TIMEOUT)
                {
                    // go back, we'll check to see if it's time to stop then if
                    // not loop with no event notifications
                    continue;
                }
                trace.WriteLine(string.Format("ReadMsgQueue: ERROR:{0}", lastErr));
            }
            if (bytesRead < Marshal.SizeOf(typeof(POWER_BROADCAST)))
            {
                trace.WriteLine(string.Format("Received short message: {0} bytes", bytesRead));
                continue;
            }
            // create data
            int size = Marshal.SizeOf(typeof(POWER_BROADCAST));
            IntPtr hGlob = LocalAlloc(GPTR, size);
            POWER_BROADCAST pBroadcast = new POWER_BROADCAST();
            Marshal.Copy(MsgBuffer, 0, hGlob, size);
            Marshal.PtrToStructure(hGlob, pBroadcast);
            LocalFree(hGlob);
            // Setup flags and results
            PDTEventType type = PDTEventType.EVENT_NUMLOCK_OFF;
            string eMsg = "";
            if (list != null && list.systemEventPowerBroadcast)
            {
                switch (pBroadcast.Message)
                {
                    case PowerBroadcastTypes.PBT_TRANSITION:
                        eMsg = "PBT_TRANSITION";
                        type = PDTEventType.EVENT_PBT_TRANSITION;
                        break;
                    case PowerBroadcastTypes.PBT_RESUME:
                        eMsg = "PBT_RESUME";
                        type = PDTEventType.EVENT_PBT_RESUME;
                        break;
                    case PowerBroadcastTypes.PBT_POWERSTATUSCHANGE:
                        eMsg = "PBT_POWERSTATUSCHANGE";
                        type = PDTEventType.EVENT_PBT_POWERSTATUSCHANGE;
                        break;
                    case PowerBroadcastTypes.PBT_POWERINFOCHANGE:
                        eMsg = "PBT_POWERINFOCHANGE";
                        type = PDTEventType.EVENT_PBT_POWERINFOCHANGE;
                        break;
                }
            }
            trace.WriteLine(eMsg);
            if (eMsg != "" && MsgQueueEvent != null)
            {
                MsgQueueData queData = new MsgQueueData(MsgQueOpt, pBroadcast);
                // Package up the results
                DeviceEventMsg eResults = new DeviceEventMsg(type, eMsg, queData);
                // Package up the args
                DeviceEventArgs resultArgs = new DeviceEventArgs(eResults);
                MsgQueueEvent(this, resultArgs);
            }
        }
        if (hNotify != IntPtr.Zero && StopPowerNotifications(hNotify) == 0)
        {
            trace.WriteLine(string.Format("StopNotifications ERROR:{0}", GetLastError()));
        }
        if (hQueue != IntPtr.Zero)
        {
            CloseMsgQueue(hQueue);
        }
        trace.Close();
    }
    #endregion

    #region //*****  StartEventMonitor() *****

    /// <summary>
    /// Start the background monitor
    /// 
    /// Name:         StartEventMonitor
    /// @param        void
    /// @return       VOID
    /// @throws       NONE
    /// Description:  Start the background monitor
    /// Notes:        NONE
    /// </summary>
    public void StartEventMonitor()
    {
        if (!bRunning)
        {
            bRunning = true;
            bkgThread = new System.Threading.Thread(MonitorEvents);
            bkgThread.Start();
        }
    }
    #endregion

    #region //*****  StopEventMonitor() *****

    /// <summary>
    /// Stop the background monitor
    /// 
    /// Name:         StopEventMonitor
    /// @param        void
    /// @return       VOID
    /// @throws       NONE
    /// Description:  Stop the background monitor
    /// Notes:        DO NOT FIRE THE EVENT.
    ///               WE CANNOT HANDLE A MEMBER THREAD
    ///               THAT HANDLES AN EVENT IN THE
    ///               FORM'S GUI THREAD
    /// </summary>
    public void StopEventMonitor()
    {
        bRunning = false;
    }
    #endregion
}
}
