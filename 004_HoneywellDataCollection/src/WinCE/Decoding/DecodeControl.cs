using System;
using System.ComponentModel; 
using System.Drawing; 
using System.Globalization;
using System.Text;
using System.Threading;
using Honeywell.DataCollection.Decoding;
using Honeywell.DataCollection.WinCE.Common;
using Honeywell.PDTDevice;
using Microsoft.WindowsCE.Forms;
 
namespace Honeywell.DataCollection.WinCE.Decoding
{
	/// <summary>
	/// CE barcode read control
	/// </summary>
	public class DecodeControl : DecodeBase, IPdtMsgHandler
	{
        private const int WM_HOTKEY = 0x0312;
        private const int WM_DECODE_COMPLETE = 0x36E7;
        private const int WM_CHAR = 0x0102;
        private const int WM_COMMAND = 0x0111;
        private const int CMD_FOCUSNEXT = 0x107F0;
        private const int CMD_FOCUSPREV = 0x107F1;
        private const int KEYEVENTF_SILENT = 0x0004;
        private const int KEYEVENTF_KEYUP = 0x0002;

        private byte[] m_pchMessage;
        private byte m_chCodeID, m_chSymLetter, m_chSymModifier;
        private int m_decodeTime;
        private int m_nLength;
        private int m_IQImageLength;
        protected byte[] imageData;
        private int nTriggerKey = 0;
        SendKeys sendKeys;
        protected bool bAutoScan;
        private bool bAutoLEDs = true;
        private bool m_bScanInProcess = false;
        private bool m_bIQInProcess = false;
        private bool bDisposed = false;
        private int nAimerTime = 0;
		private IntellImgDesc m_intellImgDesc;
        protected LocalMsgWindow decodeWin;
        private static IntPtr hImageWnd = IntPtr.Zero;

		private bool m_bDisplayAimID = false, m_bDisplayCodeID = false, m_bDisplayAimModifier = false;
		private DecodeMsg pDecodeMsg;
		
        public DecodeControl()
		{
            m_intellImgDesc = new IntellImgDesc();
            m_pchMessage = new byte[4000];
            nTriggerKey = (int)TriggerKeyEnum.TK_ONSCAN;
            pDecodeMsg = new DecodeMsg("", "", "", "", 0, null);
            sendKeys = new SendKeys();
			this.TabStop = false;
			this.Multiline = true;
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                SetMsgHandler(this);
                if (decodeWin == null)
                {
                    decodeWin = new LocalMsgWindow(msgWin);
                    if (decodeWin == null)
                        throw new ApplicationException("Window Create error");
                }
                if (nInstances++ == 0)
                {
                    LastErrorCode = DecodeDefs.decConnect();
                }
                DecodeDefs.decGetSetDecodeOptions(CBool.False, SetupType.ST_CURRENT, ref dos);
                ExtractWavResources();
            }
		}
        public event DecodeBase.DecodeEventHandler DecodeEvent;

        private Result AsyncDecode()
        {
            try
            {
                trace.WriteLine(">AsyncDecode()");
                if (AutoLEDs)
                {
                    UtilMethods.SetLedStatus(UtilMethods.LedSelect.GoodRead,
                        UtilMethods.LedFlags.SwitchOn);
                }
                Result res = Result.RESULT_ERR_NOTCONNECTED;
                res = DecodeDefs.decInitAsyncDecode(IntPtr.Zero);
                if (res == Result.RESULT_SUCCESS)
                {
                    res = DecodeDefs.decAsyncDecode(ScanTimeout, decodeWin.Hwnd);
                }
                if (res == Result.RESULT_SUCCESS)
                    m_bScanInProcess = true;
                trace.WriteLine("<AsyncDecode()= " + res);
                return res;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        #region IPDTControl Members
        /// <summary>
        /// Starts a decode that completes asynchronously
        /// </summary>
        private void AsyncronousScanBarcode()
        {
            try
            {
                Result res = Result.RESULT_ERR_NODECODE;
                if (!m_bScanInProcess)
                {
                    if (AimerTimeout != 0)
                    {
                        int pollInterval = 100;
                        int AimerTimeLoops = AimerTimeout / pollInterval;
                        EnableAimer(true);
                        while ((TriggerKeyIsDown() || (TriggerKey == TriggerKeyEnum.TK_NONE)) && (AimerTimeLoops > 0))
                        {
                            Thread.Sleep(pollInterval);
                            AimerTimeLoops--;
                        }
                        if (AimerTimeout > 0)
                        {
                            EnableAimer(false);
                        }
                    }
                    res = AsyncDecode();
                    trace.WriteLine("<ScanBarcode(bool)= " + res);
                    if (res != Result.RESULT_SUCCESS)
                        throw new DecodeException(res);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        private void BlockingScanBarcode()
		{
			try 
			{
                Result res = Result.RESULT_ERR_NODECODE;
                if (!m_bScanInProcess)
                {
                    if (AimerTimeout != 0)
                    {
                        int pollInterval = 100;
                        int AimerTimeLoops = AimerTimeout / pollInterval;
                        EnableAimer(true);
                        while ((TriggerKeyIsDown() || (TriggerKey == TriggerKeyEnum.TK_NONE)) && (AimerTimeLoops > 0))
                        {
                            Thread.Sleep(pollInterval);
                            AimerTimeLoops--;
                        }
                        if (AimerTimeout > 0)
                        {
                            EnableAimer(false);
                        }
                    }
                    while (TriggerKeyIsDown() || (TriggerKey == TriggerKeyEnum.TK_NONE))
                    {
                        if (AutoLEDs)
                        {
                            UtilMethods.SetLedStatus(UtilMethods.LedSelect.GoodRead,
                                UtilMethods.LedFlags.SwitchOn);
                        }
                        ClearMemberVariables();
                        m_pchMessage = new byte[4000];
                        res = Result.RESULT_ERR_NODECODE;
                        trace.WriteLine("\t>decWaitForDecode()");
                        res = DecodeDefs.decDecodeOnKey(ScanTimeout,
                            m_pchMessage, ref m_chCodeID, ref m_chSymLetter,
                            ref m_chSymModifier, ref m_nLength, nTriggerKey);
                        ProcessDecodeResult(res);
                        if (!ContinuousScan)
                        {
                            while (TriggerKeyIsDown())
                                Thread.Sleep(50);
                            break;
                        }
                    }
                    if (res != Result.RESULT_SUCCESS)
                    {
                        trace.WriteLine("<ScanBarcode(bool)= " + res);
                        CheckExceptions(res);
                    }
                }
			}
			catch (Exception e)
			{
				throw e;
			}
		}

        public void CancelScanBarcode()
        {
            trace.WriteLine(">CancelScanBarcode()");
            this.LastErrorCode = DecodeDefs.decCancelAsyncDecode();

            trace.WriteLine("<CancelScanBarcode()");
        }
        public void CaptureIQImage(IntellImgDesc imgDesc)
        {
            Result res = Result.RESULT_ERR_NODECODE;
            int tries = 5;
            int tryTimeout = ScanTimeout / tries;
            if (m_bIQInProcess)
            {
                return;
            }
            m_bIQInProcess = true;
            trace.WriteLine(">CaptureIQImage(" + imgDesc + ")");
            ClearMemberVariables();
            m_pchMessage = new byte[4000];
            m_intellImgDesc = imgDesc;
            int height = imgDesc.height * imgDesc.resolution;
            int width = imgDesc.width * imgDesc.resolution;
            // Must be rounded to a multiple of 4
            width = width / 4 * 4;
            if (bIqData != null)
            {
                bIqData = null;
            }
            bIqData = new byte[width * height];
            this.m_IQImageLength = 0;
            m_bScanInProcess = true;
            while (tries > 0)
            {
                trace.WriteLine(">decWaitForDecode()");
                res = DecodeDefs.decDecodeOnKey(tryTimeout, m_pchMessage,
                    ref m_chCodeID, ref m_chSymLetter, ref m_chSymModifier, ref m_nLength,
                    nTriggerKey);
                trace.WriteLine("<decWaitForDecode()");
                if (res == Result.RESULT_SUCCESS)
                {
                    trace.WriteLine(">decGetIntellImage()");
                    res = DecodeDefs.decGetIntellImage(m_intellImgDesc, bIqData, ref m_IQImageLength);
                    trace.WriteLine("<decGetIntellImage()");
                    if (Result.RESULT_ERR_BADREGION == res)
                        continue;
                    if (Result.RESULT_ERR_SMARTIMAGETOOLARGE == res)
                        break;
                }
                tries--;
                if (res == Result.RESULT_SUCCESS)
                    break;
            }
            ProcessDecodeResult(res);
            while (TriggerKeyIsDown() && (TriggerKey != TriggerKeyEnum.TK_NONE))
                Thread.Sleep(50);
            m_bScanInProcess = false;
            m_bIQInProcess = false;
            trace.WriteLine("<CaptureIQImage()");
        }
        private void CheckExceptions(Result result)
        {
            switch (result)
            {
                case Result.RESULT_SUCCESS: break;
                case Result.RESULT_ERR_NODECODE: break;
                case Result.RESULT_ERR_NOTRIGGER: break;
                default: throw new DecodeException(result);
            }
        }
        public void Clear()
        {
            try
            {
                this.Text = "";
                this.Refresh();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        internal void ClearMemberVariables()
        {
            m_IQImageLength = 0;
            m_intellImgDesc = null;

            m_pchMessage = null;
            m_chCodeID = 0;
            m_chSymLetter = 0;
            m_chSymModifier = 0;
            m_nLength = 0;
            this.pDecodeMsg.ClearStruct();
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.WinCE)
                {
                    UtilMethods.SetLedStatus(UtilMethods.LedSelect.GoodRead, UtilMethods.LedFlags.SwitchOff);
                    UtilMethods.SetLedStatus(UtilMethods.LedSelect.Aimer, UtilMethods.LedFlags.SwitchOff);
                    if (!bDisposed)
                    {
                        if (--nInstances == 0)
                        {
                            LastErrorCode = DecodeDefs.decDisconnect();
                        }
                    }
                }
                bDisposed = true;
                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public Image GetIQImage(IntellImgDesc imgDesc)
        {
            try
            {
                Image img;
                Result res = Result.RESULT_ERR_NODECODE;
                if (m_bIQInProcess)
                {
                    return null;
                }
                m_bIQInProcess = true;
                trace.WriteLine(">GetIQImage(" + imgDesc + ")");
                ClearMemberVariables();

                m_intellImgDesc = imgDesc;
                int height = imgDesc.height * imgDesc.resolution;
                int width = imgDesc.width * imgDesc.resolution;
                // Adjust size to a multiple of 4
                width = width / 4 * 4;
                if (bIqData != null)
                {
                    bIqData = null;
                }
                bIqData = new byte[width * height];
                this.m_IQImageLength = 0;

                trace.WriteLine(">decGetIntellImage()");
                res = DecodeDefs.decGetIntellImage(m_intellImgDesc, bIqData, ref m_IQImageLength);
                trace.WriteLine("<decGetIntellImage()");
                if (res == Result.RESULT_SUCCESS)
                    img = this.GetImageFromBuffer(m_intellImgDesc.width * m_intellImgDesc.resolution,
                        m_intellImgDesc.height * m_intellImgDesc.resolution, bIqData);
                else
                    img = null;
                while (TriggerKeyIsDown() && (TriggerKey != TriggerKeyEnum.TK_NONE))
                    Thread.Sleep(50);
                m_bScanInProcess = false;
                m_bIQInProcess = false;
                trace.WriteLine("<GetIQImage()");
                return (img);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region IPdtMsgHandler Members

        void IPdtMsgHandler.OnMsgReceived(Microsoft.WindowsCE.Forms.Message msg)
        {
            switch (msg.Msg)
            {
                case WM_HOTKEY:
                    OnHotKey((WinAPI.HotkeyID)(msg.WParam).ToInt32());
                    break;
                case WM_DECODE_COMPLETE: //END THE ASYNCHRONOUS BLOCKING DECODE
                    Result res;
                    try
                    {
                        res = Result.RESULT_ERR_NODECODE;
                        m_bScanInProcess = false;
                        ClearMemberVariables();
                        m_pchMessage = new byte[4000];
                        res = DecodeDefs.decGetAsyncDecodeResult(m_pchMessage, ref m_chCodeID, ref m_chSymLetter, ref m_chSymModifier, ref m_nLength);
                        ProcessDecodeResult(res);
                        if (ContinuousScan)
                        {
                            AsyncronousScanBarcode();
                        }
                        trace.WriteLine("<OnMsgReceived");
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                    break;
            }
        }

        internal void OnHotKey(WinAPI.HotkeyID code)
        {
            if (((TriggerKey != TriggerKeyEnum.TK_NONE) && TriggerKeyIsDown()) && ((code == WinAPI.HotkeyID.VK_SCAN) && !m_bScanInProcess))
            {
                this.ScanBarcode();
            }
        }

        internal void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == (System.Windows.Forms.Keys)nTriggerKey)
            {
                RestoreFocus();                    
            }

            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                RestoreFocus();
            }
        }

        //GENERATE AUDIO RESPONSE
        private void PlaySounds(bool pass)
        {
            if ((AudioMode == AudioDevice.SND_STANDARD) || (AudioMode == AudioDevice.SND_STD_AND_FRONT))
            {
                if (pass)
                    UtilMethods.PlaySound(".\\beep.wav");
                else
                    UtilMethods.PlaySound(".\\buzz.wav");
            }
        }
        /// <summary>
        /// Process the decode information
        /// </summary>
        /// <param name="result"></param>
        private void ProcessDecodeResult(Result result)
        {
            trace.WriteLine(">ProcessDecodeResult()");
            pDecodeMsg.ClearStruct();
            if (result == Result.RESULT_SUCCESS)
            { //SUCCESS
                if (AutoSounds)
                {
                    this.PlaySounds(true);
                }
                Encoding chrLocale = Encoding.GetEncoding(CultureInfo.CurrentUICulture.TextInfo.ANSICodePage);
                // 'cast' m_pchMessage from an array of bytes.

                byte[] messageBytes = new byte[m_nLength];
                // We can use the static Buffer.BlockCopy function to
                // perform the conversion.
                Buffer.BlockCopy(m_pchMessage, 0, messageBytes, 0, m_nLength);
                pDecodeMsg.pchMessage = chrLocale.GetString(messageBytes, 0, messageBytes.Length);

                byte[] rawDataBytes = new byte[m_nLength];

                // We can use the static Buffer.BlockCopy function to
                // perform the conversion.
                Buffer.BlockCopy(m_pchMessage, 0, rawDataBytes, 0, m_nLength);

                pDecodeMsg.rawData = rawDataBytes;

                pDecodeMsg.rResult = result;
                pDecodeMsg.chCodeID = chrLocale.GetString(new byte[] { m_chCodeID }, 0, 1);
                pDecodeMsg.chSymLetter = chrLocale.GetString(new byte[] { m_chSymLetter }, 0, 1);
                pDecodeMsg.chSymModifier = chrLocale.GetString(new byte[] { m_chSymModifier }, 0, 1);
                pDecodeMsg.nLength = m_nLength;
                if (m_IQImageLength > 0)
                {
                    pDecodeMsg.imgIqImageData = this.GetImageFromBuffer(m_intellImgDesc.width * m_intellImgDesc.resolution,
                        m_intellImgDesc.height * m_intellImgDesc.resolution, bIqData);
                }
                else
                    pDecodeMsg.imgIqImageData = null;
                if (Visible)
                {
                    Text = pDecodeMsg.pchMessage;
                    if (m_bDisplayCodeID)
                    {
                        Text += "\r\nCodeID: " + pDecodeMsg.chCodeID;
                    }
                    if (m_bDisplayAimID)
                    {
                        Text += "\r\nAimID: " + pDecodeMsg.chSymLetter;
                    }
                    if (m_bDisplayAimModifier)
                    {
                        Text += "\r\nModifier: " + pDecodeMsg.chSymModifier;
                    }
                }
                DecodeDefs.decGetLastDecodeTime(ref m_decodeTime);
                if (AutoLEDs)
                {
                    UtilMethods.SetLedStatus(UtilMethods.LedSelect.Aimer, UtilMethods.LedFlags.SwitchOn);
                }
            }
            else
            {
                pDecodeMsg.rResult = result;
                bIqData = null;
                m_decodeTime = 0;
                if (AutoSounds)
                {
                    this.PlaySounds(false);
                }
                if (AutoLEDs)
                {
                    UtilMethods.SetLedStatus(UtilMethods.LedSelect.Aimer, UtilMethods.LedFlags.SwitchOff);
                }
            }
            if (AimerTimeout != 0)
            {
                EnableAimer(false);
            }
            if ((result != Result.RESULT_ERR_CANCEL) && (this.DecodeEvent != null))
            {
                DecodeEventArgs e = new DecodeEventArgs(this.pDecodeMsg);
                RaiseDecodeEvent(e);
            }
            if (AutoLEDs)
            {
                UtilMethods.SetLedStatus(UtilMethods.LedSelect.GoodRead, UtilMethods.LedFlags.SwitchOff);
                UtilMethods.SetLedStatus(UtilMethods.LedSelect.Aimer, UtilMethods.LedFlags.SwitchOff);
            }
            if (result == Result.RESULT_SUCCESS)
            {
                SendKeyData();
            }
            if (!ContinuousScan)
            {
                m_bScanInProcess = false;
                trace.WriteLine("<ProcessDecodeResult()");
            }
        }
        delegate void DelegateMethodRaiseDecodeEvent(DecodeEventArgs e);
        private void RaiseDecodeEvent(DecodeEventArgs e)
        {
            this.DecodeEvent(this, e);
        }
        public void ScanBarcode()
        {
            BlockingScanBarcode();
        }
        public void ScanBarcode(bool bNonBlocking)
        {
            try
            {
                if (bNonBlocking)
                {
                    AsyncronousScanBarcode();
                }
                else
                {
                    BlockingScanBarcode();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        private void SendKeyData()
        {
			IntPtr hWnd = (IntPtr)VirtualKeyDest;
            if (VirtualKeyMode)
            {
                for (int i = 0; i < pDecodeMsg.pchMessage.Length; ++i)
                {
                    if (hWnd != IntPtr.Zero)
                    {
                        SendMessage(hWnd, WM_CHAR, (IntPtr)pDecodeMsg.pchMessage[i], IntPtr.Zero);
                    }
                    else
                    {
                        sendKeys.SendVirtualKeys(pDecodeMsg.pchMessage[i]);
                    }
                }
                if (hWnd == IntPtr.Zero)
                {
                    IntPtr dwExtraInfo = IntPtr.Zero;
                    if (VirtualKeyTerm != VirtualKeyTermEnum.VK_NONE)
                    {
                        WinAPI.keybd_event((byte)VirtualKeyTerm, 1, KEYEVENTF_SILENT, ref dwExtraInfo);
                        WinAPI.keybd_event((byte)VirtualKeyTerm, 1, KEYEVENTF_KEYUP, ref dwExtraInfo);
                    }
                }
                else
                {
                    switch (VirtualKeyTerm)
                    {
                        case VirtualKeyTermEnum.VK_TAB:
                        case VirtualKeyTermEnum.VK_ENTER:
                            SendMessage(hWnd, WM_CHAR, (IntPtr)(int)VirtualKeyTerm, IntPtr.Zero);
                            break;

                        case VirtualKeyTermEnum.VK_FOCUSNEXT:
                            IntPtr hwndFocused = WinAPI.GetForegroundWindow();
                            SendMessage(hwndFocused, WM_COMMAND, (IntPtr)CMD_FOCUSNEXT, IntPtr.Zero);
                            break;
                        case VirtualKeyTermEnum.VK_FOCUSPREV:
                            IntPtr hwndFocused1 = WinAPI.GetForegroundWindow();
                            SendMessage(hwndFocused1, WM_COMMAND, (IntPtr)CMD_FOCUSPREV, IntPtr.Zero);
                            break;
                    }
                }
            }
        }

        private void SendMessage(IntPtr hwnd, int type, IntPtr wParam, IntPtr lParam)
        {
            int dwResult = WinAPI.GetLastError();

            Microsoft.WindowsCE.Forms.Message msg = Microsoft.WindowsCE.Forms.Message.Create(hwnd, type,
                wParam, lParam);
            dwResult = WinAPI.GetLastError();
            MessageWindow.SendMessage(ref msg);
            dwResult = WinAPI.GetLastError();
        }
        /// <summary>
        /// This function checks if the trigger key is down.
        /// </summary>
        /// <returns>TRUE if the trigger key is down</returns>
        public bool TriggerKeyIsDown()
        {
            return WinAPI.GetAsyncKeyState(nTriggerKey) < 0;
        }

		#endregion
        /// <summary>
		/// Property to read/write the timeout of aimer
		/// </summary>
        public int AimerTimeout
        {
            get
            {
                return nAimerTime;
            }
            set
            {
                nAimerTime = value;
            }
        }
        /// <summary>
        /// Property to read/write Aim ID characters append to the scan.
        /// </summary>
        /// <value>true if AimID to be displayed, false otherwise</value>
        public bool AimIDDisplay
        {
            get
            {
                return m_bDisplayAimID;
            }
            set
            {
                m_bDisplayAimID = value;
            }
        }
		/// <summary>
		/// Automatically toggles the LEDs during decoding.
		/// </summary>
        [DefaultValue(true)]
        public bool AutoLEDs
        {
            get
            {
                return bAutoLEDs;
            }
            set
            {
                this.bAutoLEDs = value;
            }
        }
        /// <summary>
        /// Property to enable/disable scanning when the trigger key is pressed.
        /// </summary>
        /// <value>true if AutoScan is Enabled, false otherwise.</value>
		public bool AutoScan
		{
			get
			{
				return bAutoScan;
			}
			set
			{
				this.bAutoScan = value;
                if (Environment.OSVersion.Platform == PlatformID.WinCE)
                {
                    if ((nTriggerKey != 0) && bAutoScan)
                    {
                        decodeWin.Register(WinAPI.HotkeyID.VK_SCAN, (System.Windows.Forms.Keys)nTriggerKey);
                    }
                    else
                    {
                        decodeWin.Unregister();
                    }
                }
			}
		}
        /// <summary>
        /// Property to read/write Code ID characters append to the scan.
        /// </summary>
        /// <value>true if code ID to be displayed, false otherwise</value>
        public bool CodeIDDisplay
        {
            get
            {
                return m_bDisplayCodeID;
            }
            set
            {
                m_bDisplayCodeID = value;
            }
        }
        /// <summary>
        /// Property to read/write Modifier characters append to the scan.
        /// </summary>
        /// <value>true if modifier to be displayed, false otherwise</value>
        public bool ModifierDisplay
        {
            get
            {
                return m_bDisplayAimModifier;
            }
            set
            {
                m_bDisplayAimModifier = value;
            }
        }


        /// <summary>
        /// Gets or sets the trigger key.
        /// </summary>
        /// <value>The trigger key.</value>
        public TriggerKeyEnum TriggerKey
        {
            get
            {
                return (TriggerKeyEnum) this.nTriggerKey;
            }
            set
            {
                nTriggerKey = (int)value;
                if (Environment.OSVersion.Platform == PlatformID.WinCE)
                {
                    if ((nTriggerKey != 0) && bAutoScan)
                    {
                        decodeWin.Register(WinAPI.HotkeyID.VK_SCAN, (System.Windows.Forms.Keys)nTriggerKey);
                    }
                    else
                    {
                        decodeWin.Unregister();
                    }
                }
            }
        }

    }
}
