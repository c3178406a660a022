/*
 * Installs a hardware key hook on a hidden message window through KernelLib and forwards every
 * message the window receives to the IPdtMsgHandler given at construction. Register records the id
 * and key and installs the hook on the cached handle. Unregister removes the hook, and the
 * finalizer calls Unregister.
 */
using System;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Honeywell.DataCollection.WinCE.Common
{
    public class LocalMsgWindow : MessageWindow
    {
        /// <summary>
        /// The window handle is read once in the constructor, and both the hook calls and the
        /// finalizer use this copy.
        /// </summary>
        private IntPtr HwndCopy = IntPtr.Zero;
        /// <summary>
        /// Only one id is held, so registering again overwrites it and Unregister removes only the
        /// last registered hook.
        /// </summary>
        private WinAPI.HotkeyID hotkey;
        private System.Windows.Forms.Keys key;
        private IPdtMsgHandler hkObject;

        [DllImport("KernelLib.dll")]
        public static extern bool RegisterKeyboardHook(System.IntPtr hEventWnd, int id, uint vk);

        [DllImport("KernelLib.dll")]
        public static extern bool UnregisterKeyboardHook(System.IntPtr hEventWnd, int id);

        public LocalMsgWindow(IPdtMsgHandler hkObject)
        {          
            this.hkObject = hkObject;
            HwndCopy = Hwnd;
        }
        ~LocalMsgWindow()
        {
            Unregister();
        }

        public void Register(WinAPI.HotkeyID hotkey, System.Windows.Forms.Keys key)
        {          
                this.hotkey = hotkey;
                this.key = key;
                // The id and key are stored before this check, so a NULL id leaves nothing for
                // Unregister to remove.
                if (hotkey == WinAPI.HotkeyID.NULL) throw new ArgumentException("Invalid hotkey id");
                if (!RegisterKeyboardHook(HwndCopy, (int)hotkey, (uint)key))
                       throw new ApplicationException("RegisterKeyboardHook error");
        }     

        public void  Unregister()
        {           
            if (hotkey != WinAPI.HotkeyID.NULL)
            {
                UnregisterKeyboardHook(HwndCopy, (int)hotkey);
                hotkey = WinAPI.HotkeyID.NULL;
            }
        }

        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            // The handler sees each message before the base class processes it.
            hkObject.OnMsgReceived(msg);
            base.WndProc(ref msg);
        }
    }
}
