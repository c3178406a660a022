using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using Honeywell.DataCollection.WinCE.Common;
using System.Drawing;
using System.Runtime.InteropServices;


namespace Honeywell.DataCollection.Decoding
{
	public abstract class DecodeBase: TextBox
	{
		public delegate void DecodeEventHandler(object sender, DecodeEventArgs e);
		//
		// Summary:
		//     The DecodeEventArgs are the parameters passed to a DecodeEventHandler when a decode event(aka good decode)
		//     occurs.
		public class DecodeEventArgs : EventArgs
		{
			//
			// Summary:
			//     The structure that contains the parameters setup by the last decode event(aka, good decode) that occurred.
			//
			public DecodeMsg DecodeResults;

			public DecodeEventArgs(DecodeMsg args)
			{
				this.DecodeResults = args;
			}

		}

		//
		//  Summary:
		//  The DecodeMsg structure defines a container for a decoded message.
		//
		public struct DecodeMsg
		{
			public Result rResult;
			public string pchMessage;
			public string chCodeID;
			public string chSymLetter;
			public string chSymModifier;
			public int nLength;
			public Image imgIqImageData;
			internal byte[] rawData;


			/// <summary>
			/// Creates the struct according to the parameters provided.
			/// </summary>
			/// <param name="msg"></param>
			/// <param name="id"></param>
			/// <param name="ltr"></param>
			/// <param name="mod"></param>
			/// <param name="len"></param>
			/// <param name="img"></param>
			public DecodeMsg(string msg, string id, string ltr, string mod, int len, Image img)
			{
				this.rResult = Result.RESULT_INITIALIZE;
				this.pchMessage = msg;
				this.chCodeID = id;
				this.chSymLetter = ltr;
				this.chSymModifier = mod;
				this.nLength = len;
				this.imgIqImageData = img;
				this.rawData = null;
			}

			/// <summary>
			/// The binary data of the decoded symbology.
			/// </summary>
			public byte[] binaryData
			{ get { return rawData; } }

			internal void ClearStruct()
			{
				rResult = Result.RESULT_INITIALIZE;
				pchMessage = "";
				chCodeID = "";
				chSymLetter = "";
				chSymModifier = "";
				nLength = 0;
				imgIqImageData = null;
			}
		}



		internal const int WM_DECODE_EVENT_HWND_MSG = 0x36ef;
		internal static uint nInstances = 0;
		internal DecodeOptionsStruct dos = new DecodeOptionsStruct(0);
		bool bTraceMode = false;
		private ScanLightsMode lm = ScanLightsMode.LM_ILLUM_AIMER;
		private AudioDevice nAudioMode = AudioDevice.SND_STANDARD;
		private bool bAutoSounds = true;
		private bool bVkMode = false;
		private VirtualKeyTermEnum nVkTerm = VirtualKeyTermEnum.VK_NONE;
		private bool bContScan = false;
		private int nScanTime = 5000;
		private IntPtr pVkDest = IntPtr.Zero;
		protected byte[] bIqData;


		protected IPdtMsgHandler msgWin = null;
		protected Control savedFocus;


		private static int textBoxNum = 0;

		internal static Honeywell.Logger.PDTTrace trace = new Honeywell.Logger.PDTTrace();

		protected Result decResultCode = Result.RESULT_INITIALIZE;

		public DecodeBase()
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				DecodeDefs.decGetSetDecodeOptions(CBool.False, SetupType.ST_CURRENT, ref dos);
		}

		protected void CaptureFocus()
		{			//Save the control that had focus if it was this control's parent. 

			//Save the parent's control that had focus
			if (this.Parent.Focused)
				savedFocus = this.Parent;
			else
			{

				//Save the control wich is on this control's parent that had focus
				foreach (Control c in this.Parent.Controls)
				{
					if (c.Focused)
					{
						savedFocus = c;
						break;
					}
				}
			}
			//Set focus to this control
			this.Focus();
		}

		public virtual void Connect()
		{
		}

		public virtual void Disconnect()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (trace != null && nInstances == 0)
				trace.Close();

			if (bIqData != null)
			{
				bIqData = null;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		///  This function enables (true) or disables (false) 2D PQA.
		/// </summary>
		public virtual void Enable2DPQA(bool enable)
		{
			trace.WriteLine(">Enable2DPQA()");
			this.LastErrorCode = DecodeDefs.decEnable2DPQA(enable);

			trace.WriteLine("<Enable2DPQA()");
		}

		/// <summary>
		/// This function enables the engine aimer for 1,200 milliseconds.
		/// The aimer will turn off automatically when the 1,200 milliseconds have expired 
		/// or a scan has started and decoded... but will not affect whether the illumination is on or off.
		/// </summary>
		public virtual void EnableAimer(bool enable)
		{
			trace.WriteLine(">EnableAimer(" + enable + ")");

			//set the aimer
			if (enable)
				this.LastErrorCode = DecodeDefs.decAimerOn(true);
			else
				this.LastErrorCode = DecodeDefs.decAimerOn(false);

			trace.WriteLine("<EnableAimer()");
		}
		/// <summary>
		/// This function enables the engine illumination (light) for 1,200 milliseconds.
		/// The illumination will turn off automatically when the 1,200 milliseconds have expired 
		/// or a scan has started and decoded... but will not affect whether the aimer is on or off.
		/// </summary>
		public virtual void EnableIllumination(bool enable)
		{

			trace.WriteLine(">EnableIllumination(" + enable + ")");

			//turn on the lights
			if (enable)
				this.LastErrorCode = DecodeDefs.decLightsOn(true);
			else
				this.LastErrorCode = DecodeDefs.decLightsOn(false);

			trace.WriteLine("<EnableIllumination()");
		}

		/// <summary>
		/// Function to enable/disable a specific symbology upon a successful scan.
		/// </summary>
		/// <param name="sym">The SymID of the symbology to enable or disable.</param>
		/// <param name="enable"> True to Enable and false to disable</param>
		public virtual void EnableSymbology(SymID sym, bool enable)
		{
			trace.WriteLine(">EnableSymbology()");

			this.LastErrorCode = DecodeDefs.decEnableDisableSymbology(sym, enable);

			trace.WriteLine("<EnableSymbology()");
		}
		/// <summary>
		/// Extract the wavs to the file system
		/// </summary>
		/// <returns>True if successful, false if failed.</returns>
		protected virtual bool ExtractWavResources()
		{
			//extract the wav for aim on
			try
			{
				foreach (string resourceName in Assembly.GetExecutingAssembly().GetManifestResourceNames())
				{
					if (resourceName.EndsWith(".wav"))
					{
						// create the folder to save the embedded resource file
						string folderPlusClass = Assembly.GetExecutingAssembly().GetName().Name + ".";
						string savedFilename = @"\Windows\" + resourceName.Replace(folderPlusClass, "").Trim();

						//if the file doesn't exist, create it
						if (!File.Exists(savedFilename))
						{
							using (Stream myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
							{
								int streamLen = (int)myStream.Length;
								Byte[] wavData = new Byte[streamLen];
								myStream.Read(wavData, 0, streamLen);

								//Write wav File.
								using (FileStream fileWav = new FileStream(savedFilename, FileMode.Create))
									fileWav.Write(wavData, 0, streamLen);
							}
						}
					}
				}
			}

			catch
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Finalizer
		/// </summary>
		~DecodeBase()
		{
		}
		/// <summary>
		/// This function returns a string representation of the data collection API revision.
		/// The string consists of the form: 
		/// 		
		/// 		"Manufacturer\ Name\ Product\ Name\ ReleaseNumber\ (Month/Day/Year)."
		/// 	
		/// NOTE:	This function has the ability to store the incorrect release date.
		/// This information is also included in MOULD.TXT, which contains the complete
		/// history of this product and is supplied with every code release.
		/// 
		/// Refer to this function for a current and correct release date.
		/// </summary>
		/// <returns>The fully formatted release version string.</returns>
		public virtual string GetAPIRevision()
		{
			char[] textBuff = new char[128];
			string textResult = "";

			trace.WriteLine(">GetAPIRevision()");

			this.LastErrorCode =DecodeDefs.decGetAPIRevision(textBuff);
			textResult = new string(textBuff);
			textResult = textResult.Substring(0, textResult.IndexOf('\0'));

			trace.WriteLine("<GetAPIRevision()=" + textResult);

			return textResult;
		}
		/// <summary>
		/// allows application to get the specific window location used to concentrate the reading. 
		/// The window is described by its 4 angles, for example: 
		/// ulx, uly (200,200
		/// urx,ury  (400,200) ‐‐ ur = up right 
		/// lrx,lry  (400,300) ‐‐ lr = low right 
		/// llx,lly  (200,300) ‐‐ ll = low left  
		/// The window becomes automatically a rectangle, and the 2D image sensor  
		/// starts collecting the image within this area, which can dramatically increase reading enhancement 
		/// </summary>
		/// <param name="setup">
		/// ST_CURRENT	Get/Set values are written to Current Active settings.
		/// ST_POWERUP	Get/Set values are written to powerup defaults.
		/// ST_STANDARD	Get/Set values are written to standard factory defaults.
		/// </param>
		/// <param name="enabled">True if decode center window is enabled. </param>
		/// <param name="rect">Rect which describes the cordinates of the window.</param>
		public virtual void GetDecodeCenteringWindow(SetupType setup, ref bool enabled, Rect rect)
		{
			trace.WriteLine(">GetDecodeCenteringWindow()");

			CBool nativeEnabled = CBool.False;

			this.LastErrorCode = DecodeDefs.decGetSetDecodeCenteringWindow(CBool.False, setup, ref nativeEnabled, rect);
			enabled = Convert.ToBoolean(nativeEnabled);

			trace.WriteLine("<GetDecodeCenteringWindow()");
		}

		/// <summary>
		/// This function returns the engine's revision number.
		/// </summary>
		/// <returns>An engine revision string.</returns>
		public virtual string GetDecoderRevision()
		{
			trace.WriteLine(">GetDecoderRevision()");
			char[] textBuff = new char[128];
			string textResult = "";

			this.LastErrorCode = DecodeDefs.decGetDecoderRevision(textBuff);
			textResult = new string(textBuff);
			textResult = textResult.Substring(0, textResult.IndexOf('\0'));

			trace.WriteLine("<GetDecoderRevision()=" + textResult);

			return textResult;
		}
		/// <summary>
		/// This function retrieves the engine ID for the firmware.
		/// </summary>
		/// <returns>The engine ID for the firmware</returns>
		public virtual EngineID GetEngineID()
		{
			EngineID retVal = EngineID.NONE;
			trace.WriteLine(">GetEngineID()=");

			this.LastErrorCode = DecodeDefs.decGetEngineID(ref retVal);

			trace.WriteLine("<GetEngineID()=" + retVal);

			return retVal;
		}
		/// <summary>
		/// This function returns the engine type that is currently configured.
		/// </summary>
		/// <returns>The engine type that is configured.</returns>
		public virtual EngineType GetEngineType()
		{
			EngineType retVal = EngineType.NO_ENGINE_AVAILABLE;

			trace.WriteLine(">GetEngineType");

			this.LastErrorCode = DecodeDefs.decGetEngineType(ref retVal);

			trace.WriteLine("<GetEngineType()="+ retVal);
			return retVal;

		}

		public virtual string GetErrorMessage(Result error)
		{
			char[] textBuff = new char[128];
			string textResult = "";
			trace.WriteLine(">GetErrorMessage()");

			DecodeDefs.decGetErrorMessage(textBuff, error);
			textResult = new string(textBuff);
			textResult = textResult.Substring(0, textResult.IndexOf('\0'));

			trace.WriteLine("<GetErrorMessage()=" + textResult);

			return textResult;
		}
		/// <summary>
		/// This function gets exposure mode.
		/// </summary>
		/// <returns>Current exposure mode.</returns>
		public virtual ExposureMode GetExposureMode()
		{
			ExposureMode mode = ExposureMode.EXP_MODE_HHP;
			trace.WriteLine(">GetExposureMode()");

			this.LastErrorCode = Honeywell.DataCollection.Decoding.DecodeDefs.decGetSetExposureMode(CBool.False, ref mode);

			trace.WriteLine("<GetExposureMode()");
			return mode;
		}
		/// <summary>
		/// This function returns the array of exposure index corresponding to exposure settings.
		/// </summary>
		/// <param name="pArray">An array of int[]</param>
		/// <param name="arrayLength">The length of the array</param>
		public virtual void GetExposureSettings(int[] pArray, int arrayLength)
		{
			trace.WriteLine(">GetExposureSettings()");
			if (pArray == null || arrayLength == 0)
			{
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER);
			}
			//Check for minimum array length
			if (arrayLength < 2 || arrayLength % 2 != 0)
			{
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER);
			}
			//ExpSettingsArray is an int[], so each element is 4 bytes.
			this.LastErrorCode = Honeywell.DataCollection.Decoding.DecodeDefs.decGetSetExposureSettings(CBool.False, pArray, arrayLength * 4);

			trace.WriteLine("<GetExposureSettings()");
		}

		/// <summary>
		/// Get the bitmap iamge.
		/// </summary>
		/// <param name="width">Image width in pixels.</param>
		/// <param name="height">Image height in pixels.</param>
		/// <param name="uchImgData">Raw image byte-array.</param>
		/// <returns>Constructed image.</returns>
		protected Image GetImageFromBuffer(int width, int height, byte[] uchImgData)
		{
			Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

			System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new System.Drawing.Rectangle(0, 0, width, height),
									System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			int stride = bmpData.Stride;

			int iStartPos = 0;
			int iRowPos = 0;

			byte[] arrBmp = new byte[stride * height];
			int index = 0;
			int pos = 0;

			for (int j = 0; j < height; j++)
			{
				index = iStartPos;
				pos = iRowPos;
				for (int i = 0; i < width; i++)
				{
					arrBmp[pos++] = uchImgData[index];
					arrBmp[pos++] = uchImgData[index];
					arrBmp[pos++] = uchImgData[index++];
				}

				iStartPos = iStartPos + width;
				iRowPos = iRowPos + stride;
			}

			Marshal.Copy(arrBmp, 0, bmpData.Scan0, pos);

			bmp.UnlockBits(bmpData);

			return bmp;
		}
		/// <summary>
		/// Returns the scan-decode processing time in millisconds for the last successful scan.
		/// </summary>
		/// <returns>Time in Milliseconds.</returns>
		public virtual int GetLastDecodeTime()
		{
			int nDecodeTime = 0;

			trace.WriteLine(">GetLastDecodeTime()");

			this.LastErrorCode = DecodeDefs.decGetLastDecodeTime(ref nDecodeTime);

			trace.WriteLine("<GetLastDecodeTime()");

			return nDecodeTime;
		}
		/// <summary>
		/// This function gets the last image of the scanner that has been previously been
		/// captured during the decode event and that is still in memory.
		/// </summary>
		/// <param name="iSize">The size of the image.</param>
		/// <param name="LastImgAtt"><see cref="Honeywell.DataCollection.Decoding.LastImageAttributes">An image process enum</see>
		/// OriginalImage - get the last captured image without doing additional image processing based on the scan setting value. 
		/// DecodeProcessedImage - get the last captured image and do additional image enhancement if the scan setting value is set accordingly. 
		/// CropImageWindow - get the last captured image cropped by the last decode windowing.</param>
		/// <returns>An image</returns>
		public virtual System.Drawing.Image GetLastImage(ref int iSize, LastImageAttributes LastImgAtt)
		{
			try
			{
				trace.WriteLine(">GetLastImage()");

				short nCols = 0;
				short nRows = 0;
				int bSize = 0;

				this.LastErrorCode = DecodeDefs.decGetLastImageSize(ref nCols, ref nRows, ref bSize);

				byte[] uchImgData = new byte[bSize];

				this.LastErrorCode = DecodeDefs.decGetLastImage(uchImgData, ref iSize, LastImgAtt);

				Image imgIqImageData = this.GetImageFromBuffer(nCols, nRows, uchImgData);

				uchImgData = null;

				trace.WriteLine("<GetLastImage()");

				return imgIqImageData;
			}
			catch (Exception ex)
			{
				throw ex;
				
			}
		}

		/// <summary>
		/// This function retrieves the dimensions of the imager captured image.
		/// </summary>
		/// <param name="Columns">Columns holds the number of image columns in pixels.</param>
		/// <param name="Rows">Rows holds the number of image rows in pixels.</param>
		/// <param name="Size">Size holds the number of bytes in the imaging buffer.</param>
		public virtual void GetLastImageSize(ref short Columns, ref short Rows, ref int Size)
		{
			trace.WriteLine(">GetLastImageSize()");

			this.LastErrorCode = DecodeDefs.decGetLastImageSize(ref Columns, ref Rows, ref Size);

			trace.WriteLine("<GetLastImageSize()");
		}
		/// <summary>
		/// This function retrieves the maximum decode message size supported by the decode driver. 
		/// An application can use this value to determine the buffer size to allocate for when 
		/// receiving decode output messages during decoding.
		/// </summary>
		/// <returns>Returns the maximum message size in bytes that is supported by the decode driver.</returns>
		public virtual int GetMaxMessageChars()
		{
			trace.WriteLine(">GetMaxMessageChars()=");
			short nMaxMessage = 0;

			this.LastErrorCode = DecodeDefs.decGetMaxMessageChars(ref nMaxMessage);

			trace.WriteLine("<GetMaxMessageChars()=" + nMaxMessage);

			return nMaxMessage;
		}
		/// <summary>
		/// This function returns a string representation of the scan driver revision.
		/// </summary>
		/// <returns>The fully formatted release version string (i.e. 4.1.0.0.c (03/13/2007))</returns>
		public virtual string GetScanDriverRevision()
		{
			char[] textBuff = new char[128];
			string textResult = "";
			trace.WriteLine(">GetScanDriverRevision()");
			
			this.LastErrorCode = DecodeDefs.decGetScanDriverRevision(textBuff);

			textResult = new string(textBuff);
			textResult = textResult.Substring(0, textResult.IndexOf('\0'));

			trace.WriteLine("<GetScanDriverRevision()=" + textResult);

			return textResult;
		}

		/// <summary>
		/// This function is an atomic call to retrieve all the OCR setup parameters 
		/// from the decoding code using Get/Set semantics.
		/// </summary>
		/// <param name="font">
		/// OCR_AE_12	- ISO alpha번호 11‐‐Document B Type, Alphanumeric, 12 Digit Font 
		/// OCR_AF_15 - Alphanumeric Font F, 15 digits. 
		/// OCR_MA_9	- MICR, 9 Digit Font 
		/// OCR_MB_6	- MICR, 6 Digit Font 
		/// OCR_DTMF - Dual Tone Multi Frequency(DTMF), also known as Tone dialing. 
		/// OCR_SEMI - Semi‐Free Template, A semi-free OCR template is defined by a finite number of acceptable indices 
		/// at each template position. Each template position includes its own individual list of acceptable indices. 
		/// The application programmer must specify at least the lists of acceptable indices for the first three template positions.
		/// Lists for the remaining positions are optional, and the application programmer can substitute an *  at the 
		/// end of the list of indices in order to designate that any character code is mapped into an 
		/// acceptable OCR index at that template location
		/// </param>
		/// <param name="template">
		/// Holds the OCR template for this font type. 
		/// </param>
		/// <param name="groupG">
		/// Holds the OCR group characters for this font type. 
		/// For MICR and OCR‐A/B  font types, the group characters are specified using ASCII letters. For OCR_SEMI, the group 
		/// characters are specified using Unicode characters.  Please refer to the ScanOpWin document for more information.
		/// </param>
		/// <param name="groupH">
		/// Holds the OCR group characters for this font type. 
		/// For MICR and OCR‐A/B  font types, the group characters are specified using ASCII letters. For OCR_SEMI, the group 
		/// characters are specified using Unicode characters.  Please refer to the ScanOpWin document for more information.
		/// </param>
		/// <param name="checkChar">
		/// Holds the OCR check character which is a single character used to verify OCR data accurately. 
		/// </param>
		public virtual void GetSetupOCR(ref OCRMode font, ref string template, ref string groupG, ref string groupH, ref string checkChar)
		{
			if (template == null || groupG == null || groupH == null || checkChar == null)
			{
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER);
			}
			char[] templateBuff = new char[128];
			char[] groupGBuff = new char[128];
			char[] groupHBuff = new char[128];
			char[] checkCharBuff = new char[128];

			trace.WriteLine(">GetSetupOCR()");
			
			this.LastErrorCode = DecodeDefs.decGetSetupOCR(SetupType.ST_CURRENT, ref font, templateBuff, groupGBuff, groupHBuff, checkCharBuff);

			string stemp = new string(templateBuff);
			template = stemp.Substring(0, stemp.IndexOf('\0'));
			stemp = new string(groupGBuff);
			groupG = stemp.Substring(0, stemp.IndexOf('\0'));
			stemp = new string(groupHBuff);
			groupH = stemp.Substring(0, stemp.IndexOf('\0'));
			stemp = new string(checkCharBuff);
			checkChar = stemp.Substring(0, stemp.IndexOf('\0'));

			trace.WriteLine("<GetSetupOCR()");
		}

   
		public virtual bool IsSymbologyEnabled(SymID symID)
		{
			trace.WriteLine(">IsSymbologyEnabled()");

			//validate symbology ID
			if (symID == SymID.SYM_ALL || symID == SymID.SYM_OCR)
			{
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER);
			}

			bool bRetValue;

			SymbologyConfig symConfig = new SymbologyConfig(symID);
			symConfig.ReadConfig(SetupType.ST_CURRENT);

			if ((symConfig.flags & Honeywell.DataCollection.Decoding.SymFlags.SYMBOLOGY_ENABLE) != 0)
				bRetValue = true;
			else
				bRetValue = false;

			trace.WriteLine("<IsSymbologyEnabled()");

			return bRetValue;
		}

		protected void RestoreFocus()
		{			//Restore the focus if we saved the handle.

			if (savedFocus != null)
				savedFocus.Focus();
		}
		/// <summary>
		/// This function saves the image to the specified directory in different image format. 
		/// </summary>
		/// <param name="imageFormat">
		/// <para>Image format to save the iamge as.</para> 
		/// <para>SaveImageFormat.bmp - Save image as bitmap.</para>
		/// <para>SaveImageFormat.gif - Save image as gif file.</para>
		/// <para>SaveImageFormat.jpeg - Save image as jpeg format.</para>
		/// <para>SaveImageFormat.png - Save image as png file.</para>
		/// <para>
		///  The save folder is "\IPSM\" and the filename is "SaveLastImage_[number].bmp" or what ever file extension is specified.
		///  </para>
		/// </param>
		public virtual void SaveLastImage(SaveImageFormat imageFormat)
		{
			try
			{
				string szFileName = "";
				string fileExt = "";

				System.Drawing.Imaging.ImageFormat libImageFormat;
				int freeNameFound = 0;
				int fileNumber = 1;

				while (true)
				{
					switch (imageFormat)
					{
						case SaveImageFormat.bmp:
							fileExt = ".bmp";
							libImageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
							break;
						case SaveImageFormat.gif:
							fileExt = ".gif";
							libImageFormat = System.Drawing.Imaging.ImageFormat.Gif;
							break;
						case SaveImageFormat.jpeg:
							fileExt = ".jpeg";
							libImageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
							break;
						case SaveImageFormat.png:
							fileExt = ".png";
							libImageFormat = System.Drawing.Imaging.ImageFormat.Png;
							break;
						default:
							throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER, "SaveImageFormat paramater is invalid.");
					}
					szFileName = "\\IPSM\\SaveLastImage_" + fileNumber.ToString() + fileExt;
					if (File.Exists(szFileName.Trim()) == false)
					{
						freeNameFound = 1;
					}
					++fileNumber;
					if (!((freeNameFound == 0) && (fileNumber < 99)))
					{
						break;
					}
				}

				int iImageSize = 0;
				Honeywell.DataCollection.Decoding.LastImageAttributes iAttr = new Honeywell.DataCollection.Decoding.LastImageAttributes();

				using (Image imgIqImageData = this.GetLastImage(ref iImageSize, iAttr))
				{
					if (imgIqImageData == null)
					{
						throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_NOIMAGE);
					}
					imgIqImageData.Save(szFileName, libImageFormat);
				}
			}
			catch (System.IO.IOException ex)
			{
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_MEMORY, ex.Message + "\r\nIPSM may be low on memory.");
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// This function returns an indication of whether a scan event is in progress. This function is useful
		/// when debugging an application and modifing scan setting prior to making a scan attempt.
		/// </summary>
		/// <returns>Returns whether the scan driver is in the process of decoding a barcode.</returns>
		public virtual bool ScanInProgress()
		{
			trace.WriteLine(">ScanInProgress()");

			CBool nRetVal = DecodeDefs.decScanInProgress();
			trace.WriteLine("<ScanInProgress()="+ nRetVal);

			if (nRetVal == CBool.False)
				return false;
			else
				return true;

		}
		/// <summary>
		/// This function sets exposure mode.
		/// </summary>
		/// <param name="ExpMode"><see cref="Honeywell.DataCollection.Decoding.ExposureMode">ExpMode</see> exposure mode.</param>
		public virtual void SetExposureMode(ExposureMode ExpMode)
		{
			trace.WriteLine(">SetExposureMode()");
			this.LastErrorCode = Honeywell.DataCollection.Decoding.DecodeDefs.decGetSetExposureMode(CBool.True, ref ExpMode);
			trace.WriteLine("<SetExposureMode()");

		}
		/// <summary>
		/// This function sets the array of exposure index corresponding to exposure settings.
		/// </summary>
		/// <param name="pArray">An array of int[]</param>
		/// <param name="arrayLength">The length of the array</param>
		public virtual void SetExposureSettings(int[] pArray, int arrayLength)
		{
			trace.WriteLine(">SetExposureSettings()");
			if (pArray == null || arrayLength == 0)
			{
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER);
			}

			//Check for minimum array length
			if (arrayLength < 2 || arrayLength % 2 != 0)
			{
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER);
			}
			//ExpSettingsArray is an int[], so each element is 4 bytes.
			this.LastErrorCode = Honeywell.DataCollection.Decoding.DecodeDefs.decGetSetExposureSettings(CBool.True, pArray, arrayLength * 4);

			trace.WriteLine("<SetExposureSettings()");
		}

		protected void SetMsgHandler(IPdtMsgHandler win)
		{
			msgWin = win;
		}

		/// <summary>
		/// This function restores symbology settings to the specified symbology defaults.  
		/// Please note that the default is different for each symbology.
		/// </summary>
		/// <param name="sym">The SymID of the symbology that you want to reset to default.</param> 
		public virtual void SetSymbologyDefaults(SymID sym)
		{
			trace.WriteLine(">SetSymbologyDefaults()");

			this.LastErrorCode = DecodeDefs.decSetSymbologyDefaults(sym);

			trace.WriteLine("<SetSymbologydefaults()");
		}
		/// <summary>
		/// allows application to set a specific window location to concentrate the reading. 
		/// For example, call this function to set it up in order to inform
		/// the scanner to have a specific window who its 4 angles are: 
		/// ulx, uly (200,200
		/// urx,ury  (400,200) ‐‐ ur = up right 
		/// lrx,lry  (400,300) ‐‐ lr = low right 
		/// llx,lly  (200,300) ‐‐ ll = low left  
		/// The window becomes automatically a rectangle, and the 2D image sensor  
		/// starts collecting the image within this area, which can dramatically increase reading enhancement 
		/// </summary>
		/// <param name="setup">
		/// ST_CURRENT	Get/Set values are written to Current Active settings.
		/// ST_POWERUP	Get/Set values are written to powerup defaults.
		/// ST_STANDARD	Get/Set values are written to standard factory defaults.
		/// </param>
		/// <param name="enabled">True to enable decode center window. </param>
		/// <param name="rect">Rect which describes the cordinates of the window to be set.</param>
		public virtual void SetupDecodeCenteringWindow(SetupType setup, ref bool enabled, Rect rect)
		{
			trace.WriteLine(">SetupDecodeCenteringWindow()");

			CBool nativeEnabled;
			if (enabled)
			{
				nativeEnabled = CBool.True;
			}
			else {
				nativeEnabled = CBool.False;
			}
			this.LastErrorCode = DecodeDefs.decGetSetDecodeCenteringWindow(CBool.True, setup, ref nativeEnabled, rect);

			trace.WriteLine("<SetupDecodeCenteringWindow()");
		}
		/// <summary>
		/// This function is an atomic call used to scan specific OCR-A/B characters from a target.
		/// </summary>
		/// <param name="font">
		/// OCR_AE_12	- ISO alpha번호 11 Document B Type, Alphanumeric, 12 Digit Font 
		/// OCR_AF_15 - Alphanumeric Font F, 15 digits. 
		/// OCR_MA_9	- MICR, 9 Digit Font 
		/// OCR_MB_6	- MICR, 6 Digit Font 
		/// OCR_DTMF - Dual Tone Multi Frequency(DTMF), also known as Tone dialing. 
		/// OCR_SEMI - Semi‐Free Template, A semi-free OCR template is defined by a finite number of acceptable indices 
		/// at each template position. Each template position includes its own individual list of acceptable indices. 
		/// The application programmer must specify at least the lists of acceptable indices for the first three template positions.
		/// Lists for the remaining positions are optional, and the application programmer can substitute an *  at the 
		/// end of the list of indices in order to designate that any character code is mapped into an 
		/// acceptable OCR index at that template location
		/// </param>
		/// <param name="template">
		/// Holds the OCR template for this font type. 
		/// </param>
		/// <param name="groupG">
		/// Holds the OCR group characters for this font type. 
		/// For MICR and OCR‐A/B  font types, the group characters are specified using ASCII letters. For OCR_SEMI, the group 
		/// characters are specified using Unicode characters.  Please refer to the ScanOpWin document for more information.
		/// </param>
		/// <param name="groupH">
		/// Holds the OCR group characters for this font type. 
		/// For MICR and OCR‐A/B  font types, the group characters are specified using ASCII letters. For OCR_SEMI, the group 
		/// characters are specified using Unicode characters.  Please refer to the ScanOpWin document for more information.
		/// </param>
		/// <param name="checkChar">
		/// Holds the OCR check character which is a single character used to verify OCR data accurately. 
		/// </param>
		public virtual void SetupOCR(OCRMode font, string template, string groupG, string groupH, string checkChar)
		{
			trace.WriteLine(">SetupOCR()");
			if (template == null || groupG == null || groupH == null || checkChar == null)
			{
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER);
			}

			if (template.Length > 128 || groupG.Length > 128 || groupH.Length > 128 || checkChar.Length > 128)
			{
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER);
			}
			this.LastErrorCode = DecodeDefs.decSetupOCR(font, template, groupG, groupH, checkChar);

			trace.WriteLine("<SetupOCR()");
		}
		/// <summary>
		/// Function to set the virtual key window for decoding
		/// </summary>
		/// <param name="objTextbox">the textbox which will be in focus to receive decodes.</param>
		public virtual void SetVKWindow(TextBox objTextbox)
		{
			trace.WriteLine(">SetVKWindow()");
			if (objTextbox == null)
			{
				pVkDest = IntPtr.Zero;
				throw new Honeywell.DataCollection.Decoding.DecodeException(Honeywell.DataCollection.Decoding.Result.RESULT_ERR_PARAMETER);
			}
			else
			{
				string temp = objTextbox.Text;
				//temporarily change the Text value of the text box to the custom title name
				objTextbox.Text = "TEXTBOX_CUSTOM_TITLE" + (++textBoxNum).ToString();

				pVkDest = Honeywell.DataCollection.WinCE.Common.WinAPI.GetWindowHandle("#NETCF_AGL_BASE_", objTextbox.Text);

				//reset the Text value
				objTextbox.Text = temp;
			}
			trace.WriteLine("<SetVKWindow()");
		}

		/// <summary>
		/// This function waits for a scan attempt to be successful or fail. On a successful
		/// scan the message, codeId, symLetter, symModifier and length of the message are
		/// returned.
		/// </summary>
		/// <param name="timeout"> Specifies maximum time in milliseconds that the function waits for the scan driver to 
		/// return a symbol to the calling process. A time‐out value of DecodeConstants.INFINITE specifies an infinite time‐out interval.
		/// </param>
		/// <param name="message">Holds the decoded message in ASCII format. This parameter can be set to NULL. 
		/// </param>
		/// <param name="aimID">Holds the AIM identifier for the scanned barcode. This parameter can be set to NULL. 
		/// </param>
		/// <param name="codeID">Holds the code ID for the scanned barcode. This parameter can be set to NULL. 
		/// </param>
		/// <param name="symModifier">Holds the symbol modifier character for the scanned barcode. This parameter can be set to NULL. 
		/// (Reference BarCode Revision History Section NAPD‐2301) 
		/// </param>
		/// <param name="length">Holds the actual message length for the scanned barcode.
		/// This parameter can be set to NULL.
		/// </param>
		/// <param name="nKey">Holds the variable for the key that would trigger the scan to stop </param>
		public virtual void WaitForDecode(int timeout, byte[] message, ref byte codeID, ref byte aimID, ref byte symModifier, ref int length, int nKey)
		{
			trace.WriteLine(">WaitForDecode()");
			this.LastErrorCode = DecodeDefs.decDecodeOnKey(timeout, message, ref codeID, ref aimID, ref symModifier, ref length, nKey);
			trace.WriteLine("<WaitForDecode()="+ LastErrorCode);
		}

		/// <summary>
		/// Update the decoder with any changed settings.
		/// </summary>
		/// <returns>Results of the decoder.</returns>
		protected Result WriteDecodeOptions()
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				EngineType engtype = Honeywell.DataCollection.Decoding.EngineType.NO_ENGINE_AVAILABLE;

				DecodeDefs.decGetEngineType(ref engtype);

				if (engtype == EngineType.IMAGER)
					return DecodeDefs.decGetSetDecodeOptions(CBool.True, SetupType.ST_CURRENT, ref dos);
			}

			return Result.RESULT_SUCCESS;
		}

		#region Properties

		public virtual AudioDevice AudioMode
		{
			get
			{
				return nAudioMode;
			}
			set
			{
				nAudioMode = value;
			}
		}

		[DefaultValue(true)]
		public virtual bool AutoSounds
		{
			get
			{
				return bAutoSounds;
			}
			set
			{
				bAutoSounds = value;
			}
		}

		public virtual bool Connected
		{
			get
			{
				return nInstances != 0;
			}
		}

		/// <summary>
		/// This member property defines whether the decode object should be in a continuous scan
		/// loop or if a single scan per trigger is desired.
		/// </summary>
		/// <value>True to enable ContinuousScan mode, false to disable.</value>
		[DefaultValue(false)]
		public bool ContinuousScan
		{
			get
			{
				return bContScan;
			}
			set
			{
				bContScan = value;
			}
		}
		/// <summary>
		/// This function sets the decode attempts limit, which is the number of consecutive image acquisition 
		/// cycles that were captured, but unable to be decoded.
		///  The scanner uses the decode attempt limit when scanning so that the user does not have to continue to 
		/// focus the aimer for an extended period of time.
		/// </summary>
		[DefaultValue(800)]
		public virtual int DecodeAttemptLimit
		{
			get
			{
				return dos.decodeLimit;
			}
			set
			{
				//Cache old value
				int oldValue = dos.decodeLimit;
				//Set new value
				dos.decodeLimit = value;
				//Update setting in decode driver
				Result res = WriteDecodeOptions();
				//Revert value on failure
				if (res != Result.RESULT_SUCCESS)
				{
					dos.decodeLimit = oldValue;
				}
				//Update error code
				LastErrorCode = res;
			}
		}
		/// <summary>
		/// Indicates whether the decode configuration mode is LANLETIX or hands off.
		/// </summary>
		[DefaultValue(0)]
		public virtual DecodeMode DecodeMode
		{
			get
			{
				return dos.mode;
			}
			set
			{
				//Cache old value
				DecodeMode oldValue = dos.mode;
				//Set new value
				dos.mode = value;
				//Update setting in decode driver
				Result res = WriteDecodeOptions();
				//Revert value on failure
				if (res != Result.RESULT_SUCCESS)
				{
					dos.mode = oldValue;
				}
				//Update error code
				LastErrorCode = res;
			}
		}

		/// <summary>
		/// Raw image data from imager decoder
		/// </summary>
		public virtual byte[] IqImageData
		{
			get
			{
				return bIqData;
			}
		}

		[DefaultValue(0)]
		internal Result LastErrorCode
		{
			get
			{
				return decResultCode;
			}
			set
			{
				decResultCode = value;
				if (Environment.OSVersion.Platform == PlatformID.WinCE)
				{
					if (decResultCode != Result.RESULT_SUCCESS)
					{
						throw new Honeywell.DataCollection.Decoding.DecodeException(this.decResultCode);
					}
				}
			}
		}
		/// <summary>
		/// Gets or sets the lights mode to use when scanning.
		/// </summary>
		[DefaultValue(3)]
		public virtual ScanLightsMode LightsMode
		{
			get
			{
				if (Environment.OSVersion.Platform == PlatformID.WinCE)
					this.LastErrorCode = DecodeDefs.decGetSetLightsMode(CBool.False, SetupType.ST_CURRENT, ref lm);

				return lm;
			}
			set
			{
				lm = value;
				if (Environment.OSVersion.Platform == PlatformID.WinCE)
				{
					EngineType engtype = Honeywell.DataCollection.Decoding.EngineType.NO_ENGINE_AVAILABLE;

					DecodeDefs.decGetEngineType(ref engtype);

					if (engtype == EngineType.IMAGER)
					{	//Update setting in driver
						LastErrorCode = DecodeDefs.decGetSetLightsMode(CBool.True, SetupType.ST_CURRENT, ref lm);	
					}
				}
			}
		}

		/// <summary>
		/// This member defines the threshold value for the linear ratio. For example, if
		/// the ratio of two bars varies enough to exceed this threshold, the uncertainty
		/// is enough to trigger a rejection or partial scan warning. A value of 0 provides
		/// for the greatest scanner tolerance and therefore the highest read rates. A value
		/// of 5, provides the strictest adherence to the linear bar and space ratio requirements.
		/// </summary>
		[DefaultValue(3)]
		public virtual int LinearRange
		{
			get
			{
				return dos.range;
			}
			set
			{
				//Cache old value
				int oldValue = dos.range;
				//Set new value
				dos.range = value;
				//Update setting in decode driver
				Result res = WriteDecodeOptions();
				//Revert value on failure
				if (res != Result.RESULT_SUCCESS)
				{
					dos.range = oldValue;
				}
				//Update error code
				LastErrorCode = res;
			}
		}

		[DefaultValue(4)]
		public virtual int PrintWeight
		{
			get
			{
				return dos.weight;
			}
			set
			{
				//Cache old value
				int oldValue = dos.weight;
				//Set new value
				dos.weight = value;
				//Update setting in decode driver
				Result res = WriteDecodeOptions();
				//Revert value on failure
				if (res != Result.RESULT_SUCCESS)
				{
					dos.weight = oldValue;
				}
				//Update error code
				LastErrorCode = res;
			}
		}

		[DefaultValue(5000)]
		public virtual int ScanTimeout
		{
			get
			{
				return nScanTime;
			}
			set
			{
				if (value < 0) value = 0;
				nScanTime = value;
			}
		}

		[DefaultValue(400)]
		public virtual int SearchTimeLimit
		{
			get
			{
				return dos.searchLimit;
			}
			set
			{
				//Cache old value
				int oldValue = dos.searchLimit;
				//Set new value
				dos.searchLimit = value;
				//Update setting in decode driver
				Result res = WriteDecodeOptions();
				//Revert value on failure
				if (res != Result.RESULT_SUCCESS)
				{
					dos.searchLimit = oldValue;
				}
				//Update error code
				LastErrorCode = res;
			}
		}

		[DefaultValue(false)]
		public virtual bool TraceMode
		{
			get
			{
				return bTraceMode;
			}
			set
			{
				if (Environment.OSVersion.Platform == PlatformID.WinCE)
				{
					bTraceMode = value;

					if (bTraceMode)
					{
						if (trace != null)
							trace.Open("\\DecodeControl.log");
					}
					else
					{
						trace.Close();
					}
				}
			}
		}
		/// <summary>
		/// This member property defines whether the scanner is set to DecodeConstants.VIDEO_REVERSE mode.
		/// If VIDEO_REVERSE mode is enabled (when this property is set to True).
		/// </summary>
		[DefaultValue(false)]
		public virtual bool VideoReverse
		{
			get
			{
				return dos.reverse;
			}
			set
			{
				//Cache old value
				bool oldValue = dos.reverse;
				//Set new value
				dos.reverse = value;
				//Update setting in decode driver
				Result res = WriteDecodeOptions();
				//Revert value on failure
				if (res != Result.RESULT_SUCCESS)
				{
					dos.reverse = oldValue;
				}
				//Update error code
				LastErrorCode = res;

			}
		}

		/// <summary>
		/// Gets the virtual key msg destination
		/// </summary>
		public virtual int VirtualKeyDest
		{
			get
			{
				return (int)pVkDest;
			}
		}
		/// <summary>
		/// Gets or sets whether the decoder should use virtual key events to send the decode
		/// message.
		/// </summary>
		public virtual bool VirtualKeyMode
		{
			get
			{
				return bVkMode;
			}
			set
			{
				bVkMode = value;
			}
		}

		public virtual VirtualKeyTermEnum VirtualKeyTerm
		{
			get
			{
				return nVkTerm;
			}
			set
			{
				nVkTerm = value;
			}
		}
		#endregion
	};
}
