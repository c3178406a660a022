/*
 * Stand-in for the .NET Compact Framework's Microsoft.WindowsCE.Forms (MessageWindow and Message),
 * with only the members this code calls. Each window gets its own handle; SendMessage delivers a
 * message to the window that owns its handle, on the caller's thread, and hands back its Result.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public IntPtr HWnd;
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;
        public IntPtr Result;

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            Message m = new Message();
            m.HWnd = hWnd;
            m.Msg = msg;
            m.WParam = wparam;
            m.LParam = lparam;
            return m;
        }
    }

    public class MessageWindow : IDisposable
    {
        private static readonly Dictionary<IntPtr, MessageWindow> windows = new Dictionary<IntPtr, MessageWindow>();
        private static int nextHandle = 0x10000;
        private IntPtr hwnd;

        public MessageWindow()
        {
            lock (windows)
            {
                hwnd = new IntPtr(nextHandle++);
                windows.Add(hwnd, this);
            }
        }

        public IntPtr Hwnd
        {
            get { return hwnd; }
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        public static void SendMessage(ref Message m)
        {
            MessageWindow target;
            lock (windows)
            {
                windows.TryGetValue(m.HWnd, out target);
            }
            if (target != null)
                target.WndProc(ref m);
        }

        public void Dispose()
        {
            lock (windows)
            {
                windows.Remove(hwnd);
            }
        }
    }
}
