/*
 * Declares the managed entry points into the native decoder library and one vibrate call in a
 * separate device library; the C# side of each entry holds no logic. Each decoder entry returns a
 * Result code, and DecodeException turns such a code into text by calling decGetErrorMessage with
 * a 128-char buffer. Every entry sets SetLastError through the shared constant, so after a call
 * the native error code can be read with Marshal.GetLastWin32Error. Array parameters such as
 * char[] and byte[] are buffers the caller allocates for the native code to fill, and ref
 * parameters pass values out. Each decGetSet entry takes a CBool flag together with one ref or
 * array argument for both the read and the write case.
 */
using System;
using System.Runtime.InteropServices;

namespace Honeywell.DataCollection.Decoding
{
	/// <summary>
	/// This class encapsulates the platform invocation information on DLL functions
	/// that comprise the API of the WinCE Decoding Library.  All names here and in the
	/// namespace pattern the Microsoft Win32 SDK
	/// </summary>
	internal class DecodeDefs
	{
#region Private members

		//the declaration below for SetLastError indicates that code can be interrogated for
		//the native error code with the ErrorCode property of ManagedCodeException
		private const bool SET_LAST_ERROR = true;

#endregion

#region --- Barcode Scanner Library ---

		//decAimerOn
		[DllImport("Decoder.dll", EntryPoint="decAimerOn", SetLastError=SET_LAST_ERROR)]
		public static extern Result decAimerOn(bool bAimerOn);

		//decAsyncDecode
		[DllImport("Decoder.dll", EntryPoint="decAsyncDecode", SetLastError=SET_LAST_ERROR)]
		public static extern Result decAsyncDecode(int dwTimeOut, IntPtr Hwnd);
		
		//decCancelAsyncDecode
		[DllImport("Decoder.dll", EntryPoint="decCancelAsyncDecode", SetLastError=SET_LAST_ERROR)]
		public static extern Result decCancelAsyncDecode();

		//decConnect
		[DllImport("Decoder.dll", EntryPoint="decConnect", SetLastError=SET_LAST_ERROR)]
		public static extern Result decConnect();

		//decDecodeOnKey
		[DllImport("decoder.dll", EntryPoint="decDecodeOnKey", SetLastError=SET_LAST_ERROR)]
		public static extern Result decDecodeOnKey(int dwTime, byte[] pchMessage, ref byte pchCodeID, ref byte pchAIMID, ref byte pchSymModifier, ref int pnLength, int nTriggerKey);

		//decDisconnect
		[DllImport("Decoder.dll", EntryPoint="decDisconnect", SetLastError=SET_LAST_ERROR)]
		public static extern Result decDisconnect();

		//decEnable2DPQA
		[DllImport("Decoder.dll", EntryPoint="decEnable2DPQA", SetLastError=SET_LAST_ERROR)]
		public static extern Result decEnable2DPQA(bool Enable);

		//decEnableDisableSymbology
		[DllImport("Decoder.dll", EntryPoint="decEnableDisableSymbology", SetLastError=SET_LAST_ERROR)]
		public static extern Result decEnableDisableSymbology(SymID sym, bool enable);

		//decGetDecoderRevision
		[DllImport("Decoder.dll", EntryPoint="decGetDecoderRevision", SetLastError=SET_LAST_ERROR, CharSet=CharSet.Unicode)]
		public static extern Result decGetDecoderRevision(char[] pszRev);

		//decGetEngineID
		[DllImport("Decoder.dll", EntryPoint="decGetEngineID", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetEngineID(ref EngineID pnEngineID);

		//decGetEngineType
		[DllImport("Decoder.dll", EntryPoint="decGetEngineType", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetEngineType(ref EngineType pnEngineType);

		//decGetErrorMessage
		[DllImport("Decoder.dll", EntryPoint="decGetErrorMessage", SetLastError=SET_LAST_ERROR, CharSet=CharSet.Unicode)]
		public static extern Result decGetErrorMessage(char[] pszErrorMsg, Result nError);

		//decGetFnc1SubChar
		[DllImport("Decoder.dll", EntryPoint="decGetFnc1SubChar", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetFnc1SubChar(SetupType setupType, ref byte FncChar1Sub);

		//decGetImagerProperties
		[DllImport("Decoder.dll", EntryPoint="decGetImagerProperties", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetImagerProperties(ref ImagerPropertiesStruct pProperties);

		//decGetIntellImage
		[DllImport("Decoder.dll", EntryPoint="decGetIntellImage", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetIntellImage(IntellImgDesc desc, byte[] pImageBuffer, ref int pdwBytes);

		//decGetMaxMessageChars
		[DllImport("Decoder.dll", EntryPoint="decGetMaxMessageChars", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetMaxMessageChars(ref short pnChars);

		//decGetAPIRevision
		[DllImport("Decoder.dll", EntryPoint="decGetAPIRevision", SetLastError=SET_LAST_ERROR, CharSet=CharSet.Unicode)]
		public static extern Result decGetAPIRevision(char[] pszRev);

		//decGetAsyncDecodeResult
		[DllImport("Decoder.dll", EntryPoint="decGetAsyncDecodeResult", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetAsyncDecodeResult(byte[] pchMessage, ref byte pchCodeID, ref byte pchAIMID, ref byte pchSymModifier, ref int pnLength);

		//decGetLastDecodeTime
		[DllImport("Decoder.dll", EntryPoint="decGetLastDecodeTime", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetLastDecodeTime(ref int nTime);

		//decGetLastImage
		[DllImport("Decoder.dll", EntryPoint="decGetLastImage", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetLastImage(byte[] pImageBuffer, ref int Size, LastImageAttributes LastImageAtt);

		//decGetLastImageSize
		[DllImport("Decoder.dll", EntryPoint="decGetLastImageSize", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetLastImageSize(ref short Columns, ref short Rows, ref int Size);

		//decGetScanDriverRevision
		[DllImport("Decoder.dll", EntryPoint="decGetScanDriverRevision", SetLastError=SET_LAST_ERROR, CharSet=CharSet.Unicode)]
		public static extern Result decGetScanDriverRevision(char[] pszRev);

		//decGetSetDecodeCenteringWindow
		[DllImport("Decoder.dll", EntryPoint="decGetSetDecodeCenteringWindow", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetSetDecodeCenteringWindow(CBool bSet, SetupType setupType, ref CBool bEnable, Rect rect);

		//decGetSetDecodeOptions
		[DllImport("Decoder.dll", EntryPoint="decGetSetDecodeOptions", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetSetDecodeOptions(CBool set, SetupType setupType, ref DecodeOptionsStruct pOtions);

		//decGetSetExposureMode
		[DllImport("Decoder.dll", EntryPoint="decGetSetExposureMode", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetSetExposureMode(CBool Set, ref ExposureMode ExpMode);

		//decGetSetExposureSettings
		[DllImport("Decoder.dll", EntryPoint="decGetSetExposureSettings", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetSetExposureSettings(CBool Set, int[] pArray, int arrayLength );

		//decGetSetLightsMode
		[DllImport("Decoder.dll", EntryPoint="decGetSetLightsMode", SetLastError=SET_LAST_ERROR)]
		public static extern Result decGetSetLightsMode(CBool bEnable, SetupType setupType, ref ScanLightsMode mode);

		//decGetSetupOCR
		[DllImport("Decoder.dll", EntryPoint="decGetSetupOCR", SetLastError=SET_LAST_ERROR, CharSet=CharSet.Unicode)]
		public static extern Result decGetSetupOCR(SetupType setupType, ref OCRMode nFont, char[] pszTemplate, char[] pszGroupG, char[] pszGroupH, char[] pszCheckChar);

		//decInitAsyncDecode
		[DllImport("Decoder.dll", EntryPoint="decInitAsyncDecode", SetLastError=SET_LAST_ERROR)]
		public static extern Result decInitAsyncDecode(IntPtr Hevent);

		//decLightsOn
		[DllImport("Decoder.dll", EntryPoint="decLightsOn", SetLastError=SET_LAST_ERROR)]
		public static extern Result decLightsOn(bool bLightsOn);

		//decReadSymbologyConfig
		[DllImport("Decoder.dll", EntryPoint="decReadSymbologyConfig", SetLastError=SET_LAST_ERROR)]
		public static extern Result decReadSymbologyConfig(SetupType type, SymID sym, ref SymFlagsOnlyStruct symStruct);
		/// <summary>
		/// This overload binds the same native entry point as the one above but takes a different
		/// struct. The compiler picks between the two from the type of the ref argument, so the
		/// caller decides which layout the native code fills. The native side receives only a
		/// pointer, and this signature passes no size, so the struct chosen must match what the
		/// native code writes for the given symbology.
		/// </summary>
		[DllImport("Decoder.dll", EntryPoint="decReadSymbologyConfig", SetLastError=SET_LAST_ERROR)]
		public static extern Result decReadSymbologyConfig(SetupType type, SymID sym, ref SymFlagsRangeStruct symStruct);

		//decReadSymbologyMinMaxRange
		[DllImport("Decoder.dll", EntryPoint="decReadSymbologyMinMaxRange", SetLastError=SET_LAST_ERROR)]
		public static extern Result decReadSymbologyMinMaxRange(SymID sym, ref int min, ref int max);

		//decScanInProgress
		[DllImport("Decoder.dll", EntryPoint="decScanInProgress", SetLastError=SET_LAST_ERROR)]
		public static extern CBool decScanInProgress();

		//decSetFnc1SubChar
		[DllImport("Decoder.dll", EntryPoint="decSetFnc1SubChar", SetLastError=SET_LAST_ERROR)]
		public static extern Result decSetFnc1SubChar(byte FncChar1Sub);

		//decSetSymbologyDefaults
		[DllImport("Decoder.dll", EntryPoint="decSetSymbologyDefaults", SetLastError=SET_LAST_ERROR)]
		public static extern Result decSetSymbologyDefaults(SymID sym);

		//decSetupOCR
		[DllImport("Decoder.dll", EntryPoint="decSetupOCR", SetLastError=SET_LAST_ERROR)]
		public static extern Result decSetupOCR(OCRMode nFont, string pszTemplate, string pszGroupG, string pszGroupH, string pszCheckChar);

		//decShowFncChars
		[DllImport("Decoder.dll", EntryPoint="decShowFncChars", SetLastError=SET_LAST_ERROR)]
		public static extern Result decShowFncChars(bool ShowFncChars);

		//decWaitForDecode
		[DllImport("decoder.dll", EntryPoint="decWaitForDecode", SetLastError=SET_LAST_ERROR)]
		public static extern Result decWaitForDecode(int dwTime, byte[] pchMessage, ref byte pchCodeID, ref byte pchAIMID, ref byte pchSymModifier, ref int pnLength, System.IntPtr pCallBack);

		//decWriteSymbologyConfig
		[DllImport("Decoder.dll", EntryPoint="decWriteSymbologyConfig", SetLastError=SET_LAST_ERROR)]
		public static extern Result decWriteSymbologyConfig(SymID sym, ref SymFlagsOnlyStruct symStruct);
		/// <summary>
		/// Like the read overloads, both write overloads call one native entry point and are told
		/// apart only by the ref struct type. Here the native code reads the struct rather than
		/// filling it, and it gets just a pointer, so the layout passed must be the one it expects
		/// for that symbology.
		/// </summary>
		[DllImport("Decoder.dll", EntryPoint="decWriteSymbologyConfig", SetLastError=SET_LAST_ERROR)]
		public static extern Result decWriteSymbologyConfig(SymID sym, ref SymFlagsRangeStruct symStruct);

#endregion

#region --- Device Library ---

		//devVibrateOn
		[DllImport("DeviceAPI.dll", EntryPoint="devVibrateOn", SetLastError=SET_LAST_ERROR)]
		public static extern void devVibrateOn(bool bON);

#endregion
	}
}
