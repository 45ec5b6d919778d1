namespace TorsaLin
{
    /// <summary>
    /// Values of the "Scanner.Type" configuration key: 1 adds an in-app camera scan button.
    /// </summary>
    public enum ScannerType
    {
        Default = 0,
        CameraScanning = 1,
        InApp = 1
    }
}
