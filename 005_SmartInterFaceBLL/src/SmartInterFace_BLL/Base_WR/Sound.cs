namespace SmartInterFace_BLL.Base_WR
{
    /// <summary>
    /// 播放一个声音文件 (through the device library's SoundPlay)
    /// </summary>
    public class Sound
    {
        private string wavPath;

        public Sound(string wavPath)
        {
            this.wavPath = wavPath;
        }

        public void Play()
        {
            ZenbeNia.Device.SoundPlay.Play(wavPath);
        }
    }
}
