/*
 * Exposes one finger position's image, annotation and segments from the shared EFTS file as
 * bindable properties that are computed on every read. Setting FingerPosition raises change
 * notifications so bindings re-read those getters, and it fills Description from FingerName. Once
 * MEF has satisfied the import, the handler is subscribed to both the annotation and fingerprint
 * change events of the file, and it re-raises the same notifications only for events about this
 * position. Dispose detaches both handlers. Each export is a separate instance, so each control
 * tracks its own position.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CyvaTro.Abstract;
using System;
using System.Windows.Media.Imaging;
using CyvaTro.Concrete;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using System.ComponentModel.Composition;

namespace CyvaTro.Fingerprint.ViewModel
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(FingerprintControlViewModel))]
    public class FingerprintControlViewModel : ObservableObject, IPartImportsSatisfiedNotification
    {
        #region Fields
        private FingerPosition _fingerPosition;
        private string _description;
        #endregion

        #region Properies
        [Import] private IEftsFileInfo EftsFileInfo { get; set; }
        #endregion

        #region Satisfied
        public void OnImportsSatisfied()
        {
            EftsFileInfo.EftsFile.Annotations.Changed += Fingerprints_Changed;
            EftsFileInfo.EftsFile.Fingerprints.Changed += Fingerprints_Changed;
        }
        private void Fingerprints_Changed(object sender, FingerPositionEventArgs e)
        {
            // Both collections' events share this handler, so events for other fingers are
            // filtered out here and only the matching control refreshes.
            if (FingerPosition != e.Position)
                return;

            OnPropertyChanged(nameof(Image));
            OnPropertyChanged(nameof(Annotation));
            OnPropertyChanged(nameof(FingerprintSegments));
        }
        #endregion

        #region Property Change
        public FingerPosition FingerPosition
        {
            get => _fingerPosition;
            set
            {
                // Assigning the same position again returns early, so it neither re-raises
                // notifications nor recomputes Description.
                if (_fingerPosition == value)
                    return;

                SetProperty(ref _fingerPosition, value);

                // These three properties have no backing fields and derive from FingerPosition, so
                // their change must be announced by hand.
                OnPropertyChanged(nameof(Image));
                OnPropertyChanged(nameof(Annotation));
                OnPropertyChanged(nameof(FingerprintSegments));

                Description = FingerName.GetFingerName(FingerPosition);
            }
        }
        public string Annotation => EftsFileInfo.EftsFile.Annotations[FingerPosition];
        /// <summary>
        /// A new bitmap is built from the file's raw data and passed through NormalizeDpi on every
        /// read.
        /// </summary>
        public BitmapSource Image => BitmapImages.NormalizeDpi((BitmapSource)BitmapImages.GetBitmapImage(EftsFileInfo.EftsFile.Fingerprints.GetBitmapData(FingerPosition)));
        #endregion

        #region IDisposable
        public void Dispose()
        {
            EftsFileInfo.EftsFile.Annotations.Changed -= Fingerprints_Changed;
            EftsFileInfo.EftsFile.Fingerprints.Changed -= Fingerprints_Changed;
        }
        #endregion

        #region Custom Property Change
        public FingerprintSegment[] FingerprintSegments => EftsFileInfo.EftsFile.Fingerprints.GetFingerprintSegments(FingerPosition);

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        /// <summary>
        /// Plain auto-property: changing it raises no notification.
        /// </summary>
        public bool ShowDescription { get; set; }
        #endregion
    }

}
