/*
 * Supplies a lazily built image of one signature type from the open EFTS file for binding. The
 * image is cached in _image and rebuilt on the next read of Image. Two paths clear the cache: a
 * change of SignatureType, or a Changed event from the file's Signatures for the same type. Both
 * paths raise PropertyChanged for Image so bindings read it again. Dispose detaches the Changed
 * handler; the parameterless constructor sets no file and subscribes to nothing.
 */
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Extensions;
using CyvaTro.Signature.Abstract;
using CyvaTro.UI;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.ViewModel;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Windows;

namespace CyvaTro.Signature.ViewModel
{
    [Export(typeof(ISignatureControlViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SignatureControlViewModel : ViewModelBase, ISignatureControlViewModel, IDisposable
    {
        private readonly EftsFile _eftsFile;

        private SignatureType _signatureType;
        private BitmapSource _image;

        public SignatureControlViewModel()
        {
        }

        [ImportingConstructor]
        public SignatureControlViewModel(IEftsFileInfo eftsFileInfo)
        {
            _eftsFile = eftsFileInfo.EftsFile;
            _eftsFile.Signatures.Changed += Signature_Changed;
        }

        void Signature_Changed(object sender, Efts.Classes.SignatureChangedEventArgs e)
        {
            // Changes to other signature types leave the cached image alone.
            if (SignatureType != e.SignatureType)
                return;

            ClearImage();
            OnPropertyChanged(nameof(Image));
        }

        public SignatureType SignatureType
        {
            get
            {
                return _signatureType;
            }
            set
            {
                // Assigning the current type again keeps the cache and raises no notifications.
                if (_signatureType == value)
                    return;

                SetProperty(ref _signatureType, value);

                ClearImage();
                OnPropertyChanged(nameof(Image));
            }
        }

        private void ClearImage()
        {
            _image = null;
        }

        public BitmapSource Image
        {
            get
            {
                // A null result is not cached, so each later read asks the file again.
                return _image ?? (_image = _eftsFile.Signatures.GetSignatureBitmapSource(SignatureType));
            }
        }

        public void Dispose()
        {
            // Detaching matters because the file's event holds a reference to this instance, which
            // would otherwise stay reachable as long as the file does.
            _eftsFile.Signatures.Changed -= Signature_Changed;
        }
    }
}
