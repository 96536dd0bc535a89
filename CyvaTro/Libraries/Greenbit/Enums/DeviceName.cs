namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Byte-backed ids run from 0x01 to 0x11 with no gaps and no zero member. A default value of 0
    /// therefore names no device and has to be handled as unknown. Pairs that share a former-name
    /// note, such as Mc500/Msc500 and Mc517/Msc517, still keep separate ids.
    /// </summary>
    public enum DeviceName : byte
    {
        DactyScan84 = 0x01,

        /// <summary>
        /// Former device MC500 id
        /// </summary>
        MultiScan500 = 0x02,

        /// <summary>
        /// Former device MC517 id
        /// </summary>
        MultiScan1000 = 0x03,

        VisaScan3 = 0x04,

        PoliScan2 = 0x5,

        /// <summary>
        /// Former device ID remote client was named DactyScan40I
        /// </summary>
        DactyScan40 = 0x06,

        DactyScan26 = 0x07,

        /// <summary>
        /// former device id MSC500 remote client was named MS500
        /// </summary>
        Mc500 = 0x08,

        /// <summary>
        /// former device id MSC500 remote client was named MS500
        /// </summary>
        Msc500 = 0x09,

        /// <summary>
        /// former device id DS40 remote client was named DactyScan40I
        /// </summary>
        DactyScan40i = 0x0A,

        /// <summary>
        /// DactyScan84 with full crystal diagnostics
        /// </summary>
        DactyScan84c = 0x0B,

        /// <summary>
        /// former device id MSC517 remote client is named MSC517
        /// </summary>
        Mc517 = 0x0C,

        /// <summary>
        /// former device id MSC517 remote client is named MSC517
        /// </summary>
        Msc517 = 0x0D,

        /// <summary>
        /// former device id DS40 remote client was named DactyScanS32
        /// </summary>
        DactyScan32 = 0x0E,

        /// <summary>
        /// Table version of DactyScan84C
        /// </summary>
        Ms527 = 0x0F,

        /// <summary>
        /// EasyScan, Table version of DactyScan84C
        /// </summary>
        Ds84t = 0x10,

        /// <summary>
        /// DactyID20 Smart
        /// </summary>
        DactyID20 = 0x11
    }
}
