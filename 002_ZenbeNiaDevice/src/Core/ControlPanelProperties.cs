namespace ZenbeNia.Device.Core
{
    /// <summary>
    /// 控制面板程序 (the number passed to SpCallControlPanel)
    /// </summary>
    public enum ControlPanelProperties
    {
    }
}
