/*
 * Static scanner control: power on and off, scans that fill a byte buffer and return it as a
 * string, symbology switches, trigger mode and scan-to-PC. It also picks the feedback for scan
 * results. The static constructor records which of three optional WAV files sit beside the
 * executing assembly's module, and reads the feedback mode from the SalesPIOCtr registry key. The
 * sound methods play the local file when it exists and otherwise an embedded sound through
 * SoundPlay, or use the beeper and the vibration motor.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;

using Microsoft.Win32;

namespace ZenbeNia.Device.Scan
{
    public class Scanner
    {
        /// <summary>
        /// Directory of the executing assembly's first module; the three WAV paths below are built
        /// from it, e.g. &lt;dir&gt;\ScanError.wav.
        /// </summary>
        private static String filediretCe = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        private static String errorsSound = String.Format("{0}\\ScanError.wav", filediretCe);
        private static String scanSound = String.Format("{0}\\ScanSound.wav", filediretCe);
        private static String emptySound = String.Format("{0}\\ScanEmpty.wav", filediretCe);

        /// <summary>
        ///是否存在错误声音
        /// </summary>
        static bool isExistsErrorsSound = false;
        static bool isExistsScanSound = false;
        static bool isExistsEmptySound = false;

        /// <summary>
        /// 扫描声音的类型
        /// </summary>
        public static ScanSoundType _scansoundtype = ScanSoundType.Sound;
        private static int dim2barlenght = 2048;

        static Scanner()
        {
            //在扫描文件夹下查找文件是否存在
            if (File.Exists(errorsSound))
            {
                // The existence flags are captured once, when the type is initialised. WAV files
                // added or removed later are not noticed.
                isExistsErrorsSound = true;
            }
            if (File.Exists(scanSound))
            {
                isExistsScanSound = true;
            }
            if (File.Exists(emptySound))
            {
                isExistsEmptySound = true;
            }

            //首先获取系统设置是用哪种扫描方式
            _scansoundtype = GetScanSound();

        }

        /// <summary>
        ///  扫描程序初始化
        /// </summary>
        public static int Initilize()
        {
            return PosModule.SpScanPwrOn();
        }

        /// <summary>
        /// 二维码matrix matrix代码的块大小 取值范围[512-4096]
        /// </summary>
        public static int Dim2BarLen
        {
            // The setter stores any value, and each StartScanDim2 call allocates a buffer of this
            // many bytes. A length of zero makes barCode[0] throw and a negative one fails the
            // allocation; the catch there turns both into an empty string.
            get { return dim2barlenght; }
            set { dim2barlenght = value; }
        }

        /// <summary>
        /// 扫描程序注销
        /// </summary>
        public static void Deinitilize()
        {
            PosModule.SpScanPwrOff();
        }

        /// <summary>
        /// [RMI]扫描一维码
        /// </summary>
        /// <returns></returns>
        public static string StartScan()
        {
            // The parameterless form uses ScanType.None, so no reminder follows the scan.
            return StartScan(ScanType.None);
        }

        /// <summary>
        /// 扫描一维码
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static string StartScan(ScanType mode)
        {
            try
            {
                byte[] barCode = new byte[50];
                // The native scan fills the buffer through a reference to its first byte, with a
                // limit of 50 bytes.
                PosModule.SpStartScan(ref barCode[0], 50);
                // The reminder is given only after the scan call returns, and only for modes other
                // than None.
                if (mode != ScanType.None)
                    PosModule.SpScanReminder((int)mode);
                // Decoded as ASCII with trailing NULs stripped, so a scan that writes nothing
                // returns an empty string.
                return Encoding.ASCII.GetString(barCode, 0, 50).TrimEnd('\0');
            }
            catch
            {
                // An exception during the scan, the reminder or the decode also gives an empty
                // string, the same as an empty scan.
                return "";
            }
        }

        /// <summary>
        /// 扫描二维码
        /// </summary>
        /// <param name="mode">扫描模式</param>
        /// <returns></returns>
        /// <param name="coder">要扫描的编码</param>
        /// <remarks>
        /// change byte[X].ToString() to Encoding.UTF8 可以处理中文字符.
        /// </remarks>
        public static string StartScanDim2(ScanType mode, System.Text.Encoding coder)
        {
            try
            {
                byte[] barCode = new byte[dim2barlenght];
                // The buffer length is cast to uint for the native call.
                PosModule.SpStartScan(ref barCode[0], (uint)dim2barlenght);
                if (mode != ScanType.None)
                    PosModule.SpScanReminder((int)mode);
                // The whole buffer is decoded with the chosen encoding before trimming; for
                // example, UTF-8 turns each three-byte Chinese character into one char.
                return coder.GetString(barCode, 0, dim2barlenght).TrimEnd('\0');
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 扫描二维码
        /// </summary>
        /// <param name="mode">扫描模式</param>
        /// <returns></returns>
        public static string StartScanDim2(ScanType mode)
        {
            return StartScanDim2(mode, Encoding.UTF8);
        }

        /// <summary>
        /// 扫描成功后的提示声音
        /// </summary>
        public static void ScanSuccessSound(ScanSoundType soundType)
        {
            // Values outside the five cases fall through the switch and give no feedback; the same
            // holds in ScanErrorsSound.
            switch (soundType)
            {
                case ScanSoundType.Sound:
                    if (isExistsScanSound)
                        SoundPlay.Play(scanSound);
                    else
                        SoundPlay.Play(SoundType.ScanSound);
                    break;
                case ScanSoundType.Beep:
                    // Success uses beeper type 1, while ScanErrorsSound uses 0.
                    PosModule.SpBeeper(1);
                    break;
                case ScanSoundType.Motor:
                    PosModule.SpSingleVibrate();
                    break;
                case ScanSoundType.BeepAndMotor:
                    PosModule.SpBeeper(1);
                    PosModule.SpSingleVibrate();
                    break;
                case ScanSoundType.SoundAndMotor:
                    // The sound plays asynchronously, so the vibration below starts while it is
                    // still playing.
                    if (isExistsScanSound)
                        SoundPlay.Play(scanSound);
                    else
                        SoundPlay.Play(SoundType.ScanSound);
                    PosModule.SpSingleVibrate();
                    break;
            }
        }

        /// <summary>
        /// 扫描错误后的提示声音
        /// </summary>
        public static void ScanErrorsSound()
        {
            switch (_scansoundtype)
            {
                case ScanSoundType.Sound:
                    if (isExistsErrorsSound)
                        SoundPlay.Play(errorsSound);
                    else
                        SoundPlay.Play(SoundType.ScanError);
                    break;
                case ScanSoundType.Beep:
                    PosModule.SpBeeper(0);
                    break;
                case ScanSoundType.Motor:
                    PosModule.SpSingleVibrate();
                    break;
                case ScanSoundType.BeepAndMotor:
                    PosModule.SpBeeper(0);
                    PosModule.SpSingleVibrate();
                    break;
                case ScanSoundType.SoundAndMotor:
                    if (isExistsErrorsSound)
                        SoundPlay.Play(errorsSound);
                    else
                        SoundPlay.Play(SoundType.ScanError);
                    PosModule.SpSingleVibrate();
                    break;
            } 
        }
 
        /// <summary>
        /// 扫描完毕的提示
        /// </summary>
        public static void ScanWainingSound()
        {
            // Only the local or embedded empty-scan sound is played; the _scansoundtype setting is
            // not consulted.
            if (isExistsEmptySound)
                SoundPlay.Play(emptySound);
            else
                SoundPlay.Play(SoundType.ScanEmpty);
        }

        /// <summary>
        /// 重新设置条码扫描外部驱动
        /// </summary>
        public static void ResetScan()
        {
            PosModule.SpReSetScan();
        }

        /// <summary>
        /// 设置是否开启条码扫描
        /// </summary>
        /// <param name="btypt">条码类型</param>
        /// <param name="canuser">是否开启</param>
        /// <returns>是否设置成功</returns>
        public static bool SetScanBarcodeType(BarcodeType btypt, bool canuser)
        {
            // 条码类型(1.EAN8 2.UPCE 3.UPCA  4.EAN13 5.Interleaved 2 of 5 6.Industrial 2 of 5 7.Matrix 2 of 5 8.Standard 2 of 5 9.Bookland 10.Coupon 11.Databar Expanded 12.Code 39 13.ISBT Concatenation 14..Code 128 15. UCC/EAN-128 16.Codabar 17.MSI 18.Chinese 2 of 5 19.Code 93 20.DataMatrix 21.Databar 22.PDF-417 23.QR Code Model 2 24.Micro PDF-417 25.Maxi code) 
            // 是否开启
            return PosModule.SpSetScanCode((int)btypt, canuser, 0) == 1; 
        }

        /// <summary>
        ///开始发送到PC的条码扫描 
        /// </summary>
        public static void StartScanToPc()
        {
            PosModule.SpScanToPC();
        }
        /// <summary>
        /// 获取扫描声音型号
        /// </summary>
        private static ScanSoundType GetScanSound()
        {
            int sc;
            RegistryKey localMachine = Registry.LocalMachine;
            // The subkey is opened with write access but only read.
            RegistryKey pioKey = localMachine.OpenSubKey("Drivers\\BuiltIn\\SalesPIOCtr", true);
            if (pioKey == null)
                sc = 0;
            else
                sc = Convert.ToInt32(pioKey.GetValue("ScanSound", "0"));
            if (pioKey != null)
                pioKey.Close();
            localMachine.Close();
            // The integer is cast to ScanSoundType without a range check. A value matching no
            // member later leads to no feedback in the switch statements.
            return (ScanSoundType)sc;
        }

        /// <summary>
        /// 设置触发方式
        /// </summary>
        /// <param name="mode">触发方式</param>
        public static void SetTrigger(int mode)
        {
            PosModule.SpSetTrigger(mode);
        }
    }
}
