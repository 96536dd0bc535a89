/*
 * Settings encryption for the Lite build, which always reports settings as not encrypted.
 */
using CyvaTro.Abstract;

namespace CyvaTro.Lite
{
    public class LiteSettingsEncryption : ISettingsEncryption
    {
        /// <summary>
        /// Is encrypted
        /// </summary>
        public bool IsEncrypted => false;
    }
}
