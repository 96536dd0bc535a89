namespace CyvaTro.Libraries.Suprema.Enums
{
    /// <summary>
    /// Device type enumeration; the value is read-only.
    /// </summary>
    public enum DeviceType
    {
        RealScan10 = 0x00,
        RealScan10F = 0x01,
        RealScanD = 0x10,
        RealScanDF = 0x11,
        RealScanF = 0x20,
        RealScanG10 = 0x30,
        RealScanG10F = 0x31,
        RealScanG1 = 0x32,
        /// <summary>
        /// Unknown is 0xFF rather than zero, so default(DeviceType) is RealScan10, not Unknown.
        /// </summary>
        Unknown = 0xFF
    }
}
