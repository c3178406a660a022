/*
 * Plays short sounds through coredll PlaySound, either a WAV file by path or a WAV embedded in
 * this assembly as a resource. Both overloads play asynchronously. Play(SoundType) copies the
 * resource into a byte array and pins it in _playing. It then starts playback from memory and
 * frees the previously pinned array.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZenbeNia.Device
{
    public class SoundPlay
    {
        #region "枚举参数"
        /// <summary>
        ///播放声音的参数
        /// </summary>
        [FlagsAttribute]
        private enum Flags
        {
            SND_SYNC = 0x0000,
            SND_ASYNC = 0x0001,
            SND_NODEFAULT = 0x0002,
            /// <summary>
            /// Combined with SND_ASYNC as used below, this gives 0x0005: play from memory without
            /// waiting.
            /// </summary>
            SND_MEMORY = 0x0004,
            SND_LOOP = 0x0008,
            SND_NOSTOP = 0x0010,
            SND_NOWAIT = 0x00002000,
            SND_ALIAS = 0x00010000, // name is a WIN.INI [sounds] entry
            SND_ALIAS_ID = 0x00110000, // name is a WIN.INI [sounds] entry identifier
            SND_FILENAME = 0x00020000, // name is a file name
            SND_RESOURCE = 0x00040004, // name is a resource name or atom
        }
        #endregion

        /// <summary>
        /// 播放声音文件的函数
        /// </summary>
        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_PlaySound(string szSound, IntPtr hMod, int flags);

        /// <summary>
        /// 播放音频
        /// </summary>
        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_PlaySoundBytes(byte[] szSound, IntPtr hMod, int flags);

        /// <summary>
        /// 正在播放的声音数据: 异步播放时系统在返回后仍读取它, 所以固定它直到下一个声音替换它
        /// </summary>
        private static GCHandle _playing;

        private SoundPlay()
        {
            
        }

        /// <summary>
        /// 播放指定声音文件
        /// </summary>
        /// <param name="stype">声音类型</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void Play(SoundType stype)
        {
            // The resource name uses the lowercased enum name; for example, SoundType.ScanError
            // becomes ZenbeNia.Device.Resources.scanerror.wav. A missing resource makes
            // GetManifestResourceStream return null, and the copy then throws.
            string filename = string.Format("ZenbeNia.Device.Resources.{0}.wav", stype.ToString().ToLower());
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            assembly.GetManifestResourceStream(filename).CopyTo(stream);
            byte[] sound = stream.ToArray();
            // The method is synchronized, so two callers cannot swap _playing at the same time and
            // free each other's buffer.
            GCHandle playing = _playing;
            _playing = GCHandle.Alloc(sound, GCHandleType.Pinned);
            //新的声音停止正在播放的声音, 之后才释放它的数据
            WCE_PlaySoundBytes(sound, IntPtr.Zero, (int)Flags.SND_ASYNC | (int)Flags.SND_MEMORY);
            // The latest sound stays pinned after playback ends, until the next Play(SoundType)
            // call replaces it.
            if (playing.IsAllocated)
                playing.Free();
        }

        /// <summary>
        /// 播放音频文件
        /// </summary>
        public static void Play(string filename)
        {
            // The flags combine to 0x00020001: play asynchronously and read the name as a file
            // path. This overload is not synchronized and leaves _playing untouched.
            WCE_PlaySound(filename, IntPtr.Zero, (int)Flags.SND_ASYNC | (int)Flags.SND_FILENAME);
        }
    }
}
