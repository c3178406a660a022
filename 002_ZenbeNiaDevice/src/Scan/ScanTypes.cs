namespace ZenbeNia.Device.Scan
{
    /// <summary>
    /// 扫描后的提示方式 (the number passed to SpScanReminder; None gives none)
    /// </summary>
    public enum ScanType
    {
        None = 0
    }

    /// <summary>
    /// 扫描提示声音类型 (registry value ScanSound)
    /// </summary>
    public enum ScanSoundType
    {
        Sound = 0,
        Beep = 1,
        Motor = 2,
        BeepAndMotor = 3,
        SoundAndMotor = 4
    }

    /// <summary>
    /// 条码类型 (the codes of SpSetScanCode, listed in Scanner.SetScanBarcodeType)
    /// </summary>
    public enum BarcodeType
    {
    }
}
