/*
 * Watches named system events on a background thread and raises PDTEvent for those enabled in a
 * PDTEventList. StartEventMonitor creates the stop event and starts a thread in MonitorEvents,
 * which opens the named events and reads the current state of each on/off pair. It then loops on a
 * wait array rebuilt each pass, waiting only on the event opposite each recorded state and
 * flipping that flag when it signals. StopEventMonitor signals the stop event, which ends the
 * loop, and MonitorEvents then closes every handle.
 */
using System;
using System.Runtime.InteropServices;
using Honeywell.PDTDevice;
using System.Threading;

namespace Honeywell.EventNotification
{
internal class EventThread
{
    #region //*****  Private Declarations *****

    private Thread bkgThread;
    /// <summary>
    /// Set true by StartEventMonitor before the thread starts and cleared only by MonitorEvents on
    /// the stop signal, so a second start is ignored while the loop runs.
    /// </summary>
    private bool bRunning = false;
    /// <summary>
    /// Last known state of each toggle pair; MonitorEvents seeds these by polling the On events and
    /// flips them as the opposite event signals.
    /// </summary>
    private bool bAcLineStatus = false;
    private bool bBackLightOn = false;
    private bool bCapsLockOn = false;
    private bool bNumLockOn = false;
    /// <summary>
    /// MonitorEvents creates and closes all of these handles except the stop event, which
    /// StartEventMonitor creates and MonitorEvents closes.
    /// </summary>
    IntPtr hAcLineStatusOffEvent;
    IntPtr hAcLineStatusOnEvent;
    IntPtr hBackLightOffNotifyEvent;
    IntPtr hBackLightOnNotifyEvent;
    IntPtr hBatteryDataNotifyEvent;
    IntPtr hCapsLockOffNotifyEvent;
    IntPtr hCapsLockOnNotifyEvent;
    IntPtr hNumLockOffNotifyEvent;
    IntPtr hNumLockOnNotifyEvent;
    IntPtr hPowerKeyNotifyEvent;
    IntPtr hStopThreadNotifyEvent;
    /// <summary>
    /// WaitForMultipleObjects returns this plus the index of the signaled handle in its array.
    /// </summary>
    const int WAIT_OBJECT_0 = 0;
    /// <summary>
    /// Read on every signal, so flags changed elsewhere take effect without a restart.
    /// </summary>
    PDTEventList list;
    #endregion

    #region //*****  Prototypes *****

    [DllImport("coredll", EntryPoint = "CloseHandle", SetLastError = true)]
    public static extern bool CloseHandle(IntPtr hObject);

    [DllImport("coredll", EntryPoint = "CreateEventW", SetLastError = true)]
    public static extern IntPtr CreateEventW(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

    [DllImport("coredll", EntryPoint = "EventModify", SetLastError = true)]
    public static extern bool EventModify(IntPtr hEvent, int state);

    [DllImport("coredll", EntryPoint = "WaitForMultipleObjects", SetLastError = true)]
    public static extern int WaitForMultipleObjects(int cObjects, IntPtr[] lphObjects, bool fWaitAll, uint dwTimeout);

    [DllImport("coredll", EntryPoint = "WaitForSingleObject", SetLastError = true)]
    public static extern int WaitForSingleObject(IntPtr handle, int timeout);

    /// <summary>
    /// Wraps EventModify with the state value used to signal; StopEventMonitor calls it to wake the
    /// wait.
    /// </summary>
    public static bool SetEvent(IntPtr hEvent)
    {
        bool bSuccess = EventThread.EventModify(hEvent, 3);
        return bSuccess;
    }

    public static bool ResetEvent(IntPtr hEvent)
    {
        bool bSuccess = EventThread.EventModify(hEvent, 2);
        return bSuccess;
    }

    #endregion

    /// <summary>
    /// Raised on the background thread running MonitorEvents, not on the thread that subscribed.
    /// </summary>
    public event PDTEventHandler PDTEvent;

    #region //***** EventThread() *****
    /// <summary>
    /// Constructor that sets the list of monitored events
    /// </summary>
    /// <param name="eList"></param>
    public EventThread(PDTEventList eList)
    {
        list = eList;
    }

	#endregion

    #region //***** ~EventThread() *****
    /// <summary>
    /// Deallocate the instance of this thread
    /// </summary>
	~EventThread()
	{
        // Only drops the thread reference; it neither stops the thread nor closes any handle.
        bkgThread = null;
    }
    #endregion

    #region //***** MonitorEvents() *****
    /// <summary>
    /// * Create all event handlers (the stop event is created by StartEventMonitor)
    /// * Reset the initial states of the monitored events
    /// * Loop while (!HALT) wait for event notifications. Then
    ///     emit the event and notify the Form if it's subscribed.
    /// * Cleanup the monitored events
    ///
	/// Name:         MonitorEvent
    /// @param        void
    /// @return       VOID
    /// @throws       NONE
    /// Description:  Monitor the selected system events
    ///               A thread is started to call this member which
    ///               immediately opens the named events for
    ///               all the selected system events.
    /// </summary>
    public void MonitorEvents()
    {
        // Creating a named event that already exists returns a handle to the existing one, so
        // these calls attach to events signaled elsewhere; all are manual-reset, so waiting on
        // them does not clear them.
        hPowerKeyNotifyEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "PowerKeyNotifyEvent");
        hAcLineStatusOnEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "BackLightAcLineStatusOnEvent");
        hAcLineStatusOffEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "BackLightAcLineStatusOffEvent");
        hBatteryDataNotifyEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "HHPBattData");
        hBackLightOnNotifyEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "BackLightOnNotifyEvent");
        // The initial state true only applies if this call creates the event; for an existing
        // event it is ignored.
        hBackLightOffNotifyEvent = EventThread.CreateEventW(IntPtr.Zero, true, true, "BackLightOffNotifyEvent");
        hNumLockOnNotifyEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "NumLockOnNotifyEvent");
        hNumLockOffNotifyEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "NumLockOffNotifyEvent");
        hCapsLockOnNotifyEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "CapsLockOnNotifyEvent");
        hCapsLockOffNotifyEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "CapsLockOffNotifyEvent");

        // A zero-timeout wait is a poll: WAIT_OBJECT_0 means the On event is signaled now, and
        // because the events are manual-reset the poll leaves it signaled.
        bAcLineStatus = EventThread.WaitForSingleObject(hAcLineStatusOnEvent, 0) == WAIT_OBJECT_0;
        bBackLightOn = EventThread.WaitForSingleObject(hBackLightOnNotifyEvent, 0) == WAIT_OBJECT_0;
        bNumLockOn = EventThread.WaitForSingleObject(hNumLockOnNotifyEvent, 0) == WAIT_OBJECT_0;
        bCapsLockOn = EventThread.WaitForSingleObject(hCapsLockOnNotifyEvent, 0) == WAIT_OBJECT_0;

        // type is not reset each pass; only eMsg decides whether an event is raised.
        string eMsg = "";
        PDTEventType type = PDTEventType.EVENT_BACKLIGHT_OFF;

        while (this.bRunning)
        {
            eMsg = "";
            // The array order fixes the status codes below: 0 stop, 1 power key, 2 AC line, 3
            // battery, 4 backlight, 5 num lock, 6 caps lock. For each pair the slot holds the
            // event opposite the recorded state, e.g. with bBackLightOn true slot 4 holds the Off
            // event.
            IntPtr[] aEventHandles = new IntPtr[] {
                this.hStopThreadNotifyEvent, this.hPowerKeyNotifyEvent,
                (this.bAcLineStatus ? this.hAcLineStatusOffEvent : this.hAcLineStatusOnEvent),
                this.hBatteryDataNotifyEvent,
                (this.bBackLightOn ? this.hBackLightOffNotifyEvent : this.hBackLightOnNotifyEvent),
                (this.bNumLockOn ? this.hNumLockOffNotifyEvent : this.hNumLockOnNotifyEvent),
                (this.bCapsLockOn ? this.hCapsLockOffNotifyEvent : this.hCapsLockOnNotifyEvent)
            };
            // With fWaitAll false the call returns WAIT_OBJECT_0 plus the lowest signaled index,
            // so the stop event at index 0 wins over others; 0xFFFFFFFF waits with no timeout. Any
            // other return matches no case and the loop waits again.
            int status = EventThread.WaitForMultipleObjects(aEventHandles.Length, aEventHandles, false, 0xFFFFFFFF);

            switch (status)
            {
                // Clearing bRunning ends the loop after this pass and leads to handle cleanup.
                case WAIT_OBJECT_0:
                    this.bRunning = false;
                    break;

                // Power key and battery are single events, not pairs, so there is no flag to flip.
                case 1:
                    if (list.systemEventPowerKey)
                    {
                        eMsg = "POWERKEY_PUSHED";
                        type = PDTEventType.EVENT_POWERKEY_PUSHED;
                    }
                    break;

                case 2:
                    // The flag flips even when AC events are not listed, so tracking stays right
                    // if the flag is enabled later. Example: bAcLineStatus true, slot 2 held the
                    // Off event; it signals, status is 2, the flag becomes false and ACPOWER_OFF
                    // is reported.
                    this.bAcLineStatus = !this.bAcLineStatus;
                    if (list.systemEventACPOWER)
                    {
                        if (this.bAcLineStatus)
                        {
                            eMsg = "ACPOWER_ON";
                            type = PDTEventType.EVENT_ACPOWER_ON;
                        }
                        else
                        {
                            eMsg = "ACPOWER_OFF";
                            type = PDTEventType.EVENT_ACPOWER_OFF;
                        }
                    }
                    break;

                case 3:
                    if (list.systemEventBATTERY)
                    {
                        eMsg = "BATTERY_CHANGED";
                        type = PDTEventType.EVENT_BATTERY_CHANGED;
                    }
                    break;

                case 4:
                    // Same rule as the AC line: flip first, report only if listed.
                    this.bBackLightOn = !this.bBackLightOn;
                    if (list.systemEventBACKLIGHT)
                    {
                        if (this.bBackLightOn)
                        {
                            eMsg = "BACKLIGHT_ON";
                            type = PDTEventType.EVENT_BACKLIGHT_ON;
                        }
                        else
                        {
                            eMsg = "BACKLIGHT_OFF";
                            type = PDTEventType.EVENT_BACKLIGHT_OFF;
                        }
                    }
                    break;

                case 5:
                    this.bNumLockOn = !this.bNumLockOn;
                    if (list.systemEventNUMLOCK)
                    {
                        if (this.bNumLockOn)
                        {
                            eMsg = "NUMLOCK_ON";
                            type = PDTEventType.EVENT_NUMLOCK_ON;
                        }
                        else
                        {
                            eMsg = "NUMLOCK_OFF";
                            type = PDTEventType.EVENT_NUMLOCK_OFF;
                        }
                    }
                    break;

                case 6:
                    this.bCapsLockOn = !this.bCapsLockOn;
                    if (list.systemEventCAPSLOCK)
                    {
                        if (this.bCapsLockOn)
                        {
                            eMsg = "CAPSLOCK_ON";
                            type = PDTEventType.EVENT_CAPSLOCK_ON;
                        }
                        else
                        {
                            eMsg = "CAPSLOCK_OFF";
                            type = PDTEventType.EVENT_CAPSLOCK_OFF;
                        }
                    }
                    break;
            }
            // Signal our Form that the device has changed state, for a listed event
            if (eMsg != "" && this.PDTEvent != null)
            {
                // Reached only when a listed case set eMsg and someone is subscribed; the handler
                // runs synchronously here, so a slow handler delays the next wait.
                PDTEventData resultData = new PDTEventData(type, eMsg);
                PDTEventArgs resultArgs = new PDTEventArgs(resultData);
                this.PDTEvent(this, resultArgs);
            }
        }
        // The stop event is closed here too, so StartEventMonitor must create a fresh one before
        // any restart.
        EventThread.CloseHandle(this.hStopThreadNotifyEvent);
        EventThread.CloseHandle(this.hPowerKeyNotifyEvent);
        EventThread.CloseHandle(this.hAcLineStatusOnEvent);
        EventThread.CloseHandle(this.hAcLineStatusOffEvent);
        EventThread.CloseHandle(this.hBatteryDataNotifyEvent);
        EventThread.CloseHandle(this.hBackLightOnNotifyEvent);
        EventThread.CloseHandle(this.hBackLightOffNotifyEvent);
        EventThread.CloseHandle(this.hNumLockOnNotifyEvent);
        EventThread.CloseHandle(this.hNumLockOffNotifyEvent);
        EventThread.CloseHandle(this.hCapsLockOnNotifyEvent);
        EventThread.CloseHandle(this.hCapsLockOffNotifyEvent);
    }
    #endregion

    #region //***** StartEventMonitor() *****
    /// <summary>
    /// If the thread is not running, create its stop event and an instance and invoke it.
    ///
    /// Name:        StartEventMonitor
    /// @param       void
    /// @return      VOID
    /// @throws      NONE
    /// Description: Invoke an instance of the thread.
    /// </summary>
    public void StartEventMonitor()
    {
        // Repeated calls while monitoring start no second thread.
        if (!bRunning)
        {
            bRunning = true;
            // Created before the thread starts because MonitorEvents puts it at index 0 of its
            // first wait array.
            hStopThreadNotifyEvent = EventThread.CreateEventW(IntPtr.Zero, true, false, "StopThreadNotifyEvent");
            bkgThread = new Thread(MonitorEvents);
            bkgThread.Start();
        }
    }
    #endregion

    #region //***** StopEventMonitor() *****
    /// <summary>
    /// Stop the thread. Calls SetEvent to cause the thread to return from
    /// WaitForMultipleObjects so that cleanup code may run.
    ///
	/// Name:        StopEventMonitor
    /// @param       void
    /// @return      VOID
    /// @throws      NONE
    /// Description: Set the event that STOPS the thread. The thread will
    ///              continue running until all events are cleared.
    /// </summary>
    public void StopEventMonitor()
    {
        // Needs StartEventMonitor to have created the stop event; returns at once without waiting
        // for the thread to close its handles and end.
        EventThread.SetEvent(hStopThreadNotifyEvent);
    }
	#endregion
    }
}
