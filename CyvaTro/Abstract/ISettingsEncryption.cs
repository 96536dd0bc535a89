/*
 * MEF exports every implementing type as a contract whose IsEncrypted property reports whether
 * settings are encrypted.
 */
using System.ComponentModel.Composition;

namespace CyvaTro.Abstract
{
    [InheritedExport]
    public interface ISettingsEncryption
    {
        bool IsEncrypted { get; }
    }
}
