using System;

namespace Fenlaza.ISegLib.Enums
{
    /// <summary>
    /// Members carry explicit numbers, so removing or reordering one leaves the others' values
    /// unchanged.
    /// </summary>
    public enum ISegLibHwidMethod
    {
        /// <summary>
        /// The most secure available method.
        /// </summary>
        AUTO = 0,

        /// <summary>
        /// Usually most secure method.
        /// Id based on the word length and the total number of "words" (sectors) of the primary hard drive.
        /// </summary>
        DISKID = 1,

        /// <summary>
        /// MAC address of the first network card.
        /// </summary>
        MAC = 2,
        /// <summary>
        /// Still a valid value; any use triggers a compiler warning pointing to AUTO.
        /// </summary>
        [Obsolete("SERIALNO is deprecated, please use AUTO instead.")]
        SERIALNO = 3,
        /// <summary>
        /// Still a valid value; any use triggers a compiler warning.
        /// </summary>
        [Obsolete("IMEI is deprecated, please use AUTO instead.")]
        IMEI = 4,

        /// <summary>
        /// SMBIOS System UUID.
        /// </summary>
        SMBIOS = 5,

        /// <summary>
        /// ID based for Amazon Kindle Fire.
        /// </summary>
        AMAZON = 6,

        /// <summary>
        /// ID based for iOS devices.
        /// </summary>
        APPID = 7,
        /// <summary>
        /// Still a valid value; any use triggers a compiler warning.
        /// </summary>
        [Obsolete("PHY is deprecated, please use AUTO instead.")]
        PHY = 8,

        /// <summary>
        /// Selects MAC address without colons (':') characters.
        /// </summary>
        MAC_ADDR = 9,

        /// <summary>
        /// Identifies specific system on distributed computing systems based on scanning all the Network Interface Controller (NIC) cards. It is able to detect network changes when the NIC hardware has changed, the IP address has changed, or any of the other IP parameters have changed.
        /// </summary>
        SYS = 10,

        /// <summary>
        /// Android ID (ANDROID_ID) that's a 64-bit quantity that is generated when the device first boots. It is stored by Android Device and remains the same for the lifetime of the device.
        /// </summary>
        ANDROD_ID = 11
    }
}
