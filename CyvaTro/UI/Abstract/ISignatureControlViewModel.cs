/*
 * Disposable view model with a settable SignatureType and a read-only bitmap Image.
 */
using System;
using System.Windows.Media.Imaging;
using CyvaTro.Efts.Enums;

namespace CyvaTro.UI.Abstract
{
    public interface ISignatureControlViewModel : IDisposable
    {
        SignatureType SignatureType { get; set; }

        BitmapSource Image { get; }
    }
}
