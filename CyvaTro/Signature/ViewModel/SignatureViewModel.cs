/*
 * Drives a page holding two signatures, Official and Subject. Each is captured either through an
 * attached ISignatureProvider control or, in tablet mode or when no control is attached, on the
 * "Signature Capture Ink" page. Data enters the open EFTS file through SetVectorSignature or
 * SetBitmapSignature, and Official data is also copied to the current user. Messenger handlers
 * import a Subject image from disk and finish both captures when enrollment closes, and
 * OnPageLeave does the same finishing. Toggling one control first completes the other.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Extensions;
using CyvaTro.Messages;
using CyvaTro.Models;
using CyvaTro.Signature.Abstract;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.ViewModel;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Input;


namespace CyvaTro.Signature.ViewModel
{
    [Export(typeof(SignatureViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SignatureViewModel : ViewModelBase, IViewModelPage
    {
        private readonly IEftsFileInfo _eftsFileInfo;
        private readonly AdministrationSettings _administrationSettings;
        private readonly IPageActivation _pageActivation;
        private readonly IMessageBox _messageBox;
        private readonly ICurrentUser _currentUser;
        private readonly IPreEnrollDataStore _preEnrollDataStore;

        private bool _showDO;

        public SignatureViewModel()
        {
        }

        [ImportingConstructor]
        public SignatureViewModel(
            IEftsFileInfo eftsFileInfo, 
            IMessageBox messageBox, 
            ICurrentUser currentUser, 
            AdministrationSettings administrationSettings, 
            IPageActivation pageActivation,
            IPreEnrollDataStore preEnrollDataStore
         )
        {
            _eftsFileInfo = eftsFileInfo;
            _currentUser = currentUser;
            _administrationSettings = administrationSettings;
            _pageActivation = pageActivation;
            _messageBox = messageBox;
            _preEnrollDataStore = preEnrollDataStore;

            #region Messenger Registration
            // Failures during import, such as an unreadable image file, are shown in an error box
            // instead of escaping the messenger.
            WeakReferenceMessenger.Default.Register<ImportSignatureMessage>(this, (a, r) =>
            {
                try
                {
                    HandleImportSignature(r);
                }
                catch (Exception ex)
                {
                    _messageBox.ShowError(ex.Message, "Cannot Capture Signature");
                }
            });
            // Enrollment closing finishes any capture in progress on each attached control; an
            // unattached control is skipped.
            WeakReferenceMessenger.Default.Register<EnrollmentClosingMessage>(this, (a, r) =>
            {
                OfficialSignatureControl?.CompleteSignature();
                SubjectSignatureControl?.CompleteSignature();
            });

            #endregion
        }

        #region Commands
        /// <summary>
        /// Each read of the property builds a new RelayCommand.
        /// </summary>
        public ICommand CaptureOfficial
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Falls back to the ink page, passing SignatureType.Official, which
                    // CaptureInkViewModel.OnPageEnter stores as its type.
                    if (_administrationSettings.TabletMode || OfficialSignatureControl == null)
                    {
                        _pageActivation.Show("Signature Capture Ink", SignatureType.Official);
                        return;
                    }
                    ToggleCaptureOfficialSignature();
                });
            }
        }

        /// <summary>
        /// Assigned from the view; while it is null, capture goes through the ink page.
        /// </summary>
        public ISignatureProvider OfficialSignatureControl { get; set; }

        public byte[] Official
        {
            get
            {
                // Returns null when no file info or file is present; otherwise returns the bytes
                // stored for Official.
                return _eftsFileInfo?.EftsFile?.Signatures[SignatureType.Official];
            }
            set
            {
                // Whatever bytes are assigned are stored as VectorData, and the current user
                // receives the same array.
                SetVectorSignature(SignatureType.Official, SignatureCompression.VectorData, value);
                OnPropertyChanged(nameof(Official));
            }
        }

        public Bitmap OfficialBitmap
        {
            get
            {
                return _eftsFileInfo?.EftsFile?.Signatures.GetBitmap(SignatureType.Official);
            }
            set
            {
                // A blank bitmap is ignored inside SetBitmapSignature, but PropertyChanged is
                // still raised.
                SetBitmapSignature(SignatureType.Official, SignatureCompression.Uncompressed, value);
                OnPropertyChanged(nameof(OfficialBitmap));
            }
        }

        public ICommand CaptureSubject
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Same fallback as CaptureOfficial, passing SignatureType.Subject to the ink
                    // page.
                    if (_administrationSettings.TabletMode || SubjectSignatureControl == null)
                    {
                        _pageActivation.Show("Signature Capture Ink", SignatureType.Subject);
                        return;
                    }
                    ToggleCaptureSubjectSignature();
                });
            }
        }

        public ISignatureProvider SubjectSignatureControl { get; set; }

        public byte[] Subject
        {
            get
            {
                // Returns null when no file info or file is present; otherwise returns the bytes
                // stored for Subject.
                return _eftsFileInfo?.EftsFile?.Signatures[SignatureType.Subject];
            }
            set
            {
                SetVectorSignature(SignatureType.Subject, SignatureCompression.VectorData, value);
                OnPropertyChanged(nameof(Subject));
            }
        }

        public Bitmap SubjectBitmap
        {
            get
            {
                return _eftsFileInfo?.EftsFile?.Signatures.GetBitmap(SignatureType.Subject);
            }
            set
            {
                // As with OfficialBitmap, a blank bitmap leaves the stored Subject data unchanged.
                SetBitmapSignature(SignatureType.Subject, SignatureCompression.Uncompressed, value);
                OnPropertyChanged(nameof(SubjectBitmap));
            }
        }

        /// <summary>
        /// Set only by OnPageEnter, from the pre-enrollment appointment type.
        /// </summary>
        public bool ShowDO
        {
            get => _showDO;
            set => SetProperty(ref _showDO, value);
        }

        public bool IsReadWrite
        {
            get => !_eftsFileInfo.IsReadOnly;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Only an Official signature is mirrored to the current user; a Subject signature goes to
        /// the file alone.
        /// </summary>
        public void SetVectorSignature(SignatureType signatureType, SignatureCompression signatureCompression, byte[] signature)
        {
            _eftsFileInfo.EftsFile.Signatures.Set(signatureType, signatureCompression, signature);
            if (signatureType == SignatureType.Official)
                _currentUser.Signature = signature;
        }

        public void SetBitmapSignature(SignatureType signatureType, SignatureCompression signatureCompression, Bitmap signature)
        {
            if(signature.IsBitmapBlank())
            {
                //signature capture is either missing or was blanked.
                //By not setting anything the current data is not reverted.
                return;
            }
            _eftsFileInfo.EftsFile.Signatures.Set(signatureType, signatureCompression, signature);
            // The user's copy is the bitmap's byte-array encoding, not the Bitmap object.
            if (signatureType == SignatureType.Official)
                _currentUser.Signature = Bitmaps.GetByteArray(signature);
        }

        /// <summary>
        /// The Official capture is completed first so the two controls never capture at once. The
        /// Subject control then stops if it is active and starts if it is not.
        /// </summary>
        private void ToggleCaptureSubjectSignature()
        {
            OfficialSignatureControl.CompleteSignature();
            if (SubjectSignatureControl.IsDeviceActive)
                SubjectSignatureControl.CompleteSignature();
            else
                SubjectSignatureControl.StartCapture();
        }

        /// <summary>
        /// Mirror of ToggleCaptureSubjectSignature: completes Subject first, then toggles Official.
        /// </summary>
        private void ToggleCaptureOfficialSignature()
        {
            SubjectSignatureControl.CompleteSignature();
            if (OfficialSignatureControl.IsDeviceActive)
                OfficialSignatureControl.CompleteSignature();
            else
                OfficialSignatureControl.StartCapture();
        }

        void HandleImportSignature(ImportSignatureMessage e)
        {
            // Both captures are stopped before the modal dialog opens.
            SubjectSignatureControl?.StopCapture();
            OfficialSignatureControl?.StopCapture();
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Multiselect = false,
                Title = "Import Photo",
                Filter = "Photo|*.bmp;*.png;*.jpg;|All Files|*.*"
            };
            // A cancelled or closed dialog returns without changing anything.
            if (dialog.ShowDialog() != true)
                return;
            var image = System.Drawing.Image.FromFile(dialog.FileName);
            // Files that load as a non-Bitmap image are ignored.
            if (!(image is Bitmap bitmap))
                return;
            // The import is always stored uncompressed under Subject, whatever type the message
            // carries. The current user is not updated and no blank check runs.
            _eftsFileInfo.EftsFile.Signatures.Set(SignatureType.Subject, SignatureCompression.Uncompressed, bitmap);
        }

        public void OnPageEnter(object parameter = null)
        {
            // A null store, null data or any other appointment type gives false.
            ShowDO = _preEnrollDataStore?.PreEnrollData?.AppointmentTypeId == "DepartmentalOrder";
        }     

        public void OnPageLeave()
        {
            // Leaving the page finishes any capture still in progress on each attached control.
            OfficialSignatureControl?.CompleteSignature();
            SubjectSignatureControl?.CompleteSignature();
        }

        #endregion
    }
}
