namespace ZenbeNia.Device.Scan
{
    /// <summary>
    /// 扫描后的提示方式 (passed to SpScanReminder; None gives none)
    /// </summary>
    public enum ScanType
    {
        None = 0,
        Beep = 1,
        Vibrate = 2,
        BeepAndVibrate = 3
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
    /// 条码类型 (the codes of SpSetScanCode)
    /// </summary>
    public enum BarcodeType
    {
        EAN8 = 1,
        UPCE = 2,
        UPCA = 3,
        EAN13 = 4,
        Interleaved2of5 = 5,
        Industrial2of5 = 6,
        Matrix2of5 = 7,
        Standard2of5 = 8,
        Bookland = 9,
        Coupon = 10,
        DatabarExpanded = 11,
        Code39 = 12,
        ISBTConcatenation = 13,
        Code128 = 14,
        UCCEAN128 = 15,
        Codabar = 16,
        MSI = 17,
        Chinese2of5 = 18,
        Code93 = 19,
        DataMatrix = 20,
        Databar = 21,
        PDF417 = 22,
        QRCodeModel2 = 23,
        MicroPDF417 = 24,
        MaxiCode = 25
    }
}
