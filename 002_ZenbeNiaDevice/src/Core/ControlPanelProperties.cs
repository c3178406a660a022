namespace ZenbeNia.Device.Core
{
    /// <summary>
    /// 控制面板程序 (the number passed to SpCallControlPanel)
    /// </summary>
    public enum ControlPanelProperties
    {
        Backlight = 0,
        Power = 1,
        Volume = 2,
        DateTime = 3,
        Network = 4,
        Stylus = 5,
        Keyboard = 6,
        System = 7
    }
}
