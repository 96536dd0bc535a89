/*
 * Drives the per-finger annotation panel for the open Efts file. After MEF fills the imports,
 * OnImportsSatisfied paints the annotations already stored in the file and builds the ordered list
 * of user-selectable amp codes. A finger click either opens the options dialog or steps to the
 * next code. Both paths go through SetAnnotation, which confirms removal of a captured image,
 * updates the file and then refreshes that finger's pair of bound Annotation and Color properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using System.ComponentModel.Composition;
using System.Linq;

using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Fingerprint.Views.Dialog;
using CyvaTro.Models;


namespace CyvaTro.Fingerprint.ViewModel
{
    [Export( typeof( AnnotationsViewModel ) )]
    [PartCreationPolicy( System.ComponentModel.Composition.CreationPolicy.NonShared )]
    public class AnnotationsViewModel : ObservableObject, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Filled by MEF before OnImportsSatisfied runs, so it can be read from that method on.
        /// </summary>
        [Import]
        private IEftsFileInfo EftsFileInfo { get; set; }


        [Import]
        private IMessageBox MessageBox { get; set; }

        [Import]
        private AdministrationSettings AdministrationSettings { get; set; }

        /// <summary>
        /// Entries of the allowable amp values whose use-type column reads User, in the order the
        /// validation collection yields them.
        /// </summary>
        public AnnotationDetails[] AnnotationDetails
        {
            get;
            set;
        }

        /// <summary>
        /// Existing annotations are painted first, so the panel matches the file before any click
        /// is handled.
        /// </summary>
        public void OnImportsSatisfied()
        {
            this.InitializeExistingAnnotations();
            var ampValues = this.EftsFileInfo.EftsFile.Validation.GetAmpValueColumn().Values;
            var ampItems = ampValues.AllowableValueCollection;
            // Column 3 is read as the use type for filtering and column 2 as the annotation type;
            // rows whose use type is not User are left out.
            this.AnnotationDetails = ampItems.Where( x => (AnnotationUseType)x[3] == AnnotationUseType.User )
                .Select( x => new AnnotationDetails { Value = x.Key, Description = x.Description, AnnotationType = (AnnotationType)x[2] } )
                .ToArray();

            // The click cycle follows this array's order, so reordering AnnotationDetails changes
            // the sequence users step through.
            this._ampKeys = AnnotationDetails.Select( x => x.Value ).ToArray();
        }

        /// <summary>
        /// Set only in OnImportsSatisfied; RotateClicks needs it set before the first click.
        /// </summary>
        string[] _ampKeys;

        private void InitializeExistingAnnotations()
        {
            //build all annotation information
            foreach (var item in this.EftsFileInfo.EftsFile.Annotations)
            {
                // Null entries in the annotation collection are skipped rather than painted.
                if (item == null) continue;
                var color = this.EftsFileInfo.EftsFile.Annotations.GetAmpColor( item.Value );
                SetFingerImageAnnotation( item.FingerPosition, item.Value, color );
            }
        }

        /// <summary>
        /// Either the administration setting or the file's validation flag is enough to use the
        /// dialog; click cycling runs only when both are off.
        /// </summary>
        public void FingerClicked( FingerPosition fingerPosition )
        {
            if (AdministrationSettings.UseDialogAnnotations)
            {
                ShowDialog( fingerPosition );
                return;
            }
            if (this.EftsFileInfo.EftsFile.Validation.UseAnnotationDialog)
            {
                ShowDialog(fingerPosition);
                return;
            }
            RotateClicks( fingerPosition );
        }

        private void ShowDialog( FingerPosition fingerPosition )
        {
            var dialog = new AnnotationOptionsDialog( this.EftsFileInfo.EftsFile );
            // A cancelled or closed dialog gives false or null, and then the finger is left as it
            // was.
            if (!dialog.ShowDialog().GetValueOrDefault()) return;
            // AmpCode is the empty string when "None" was picked, and it stays null if no option
            // was picked before OK.
            SetAnnotation( fingerPosition, dialog.ViewModel.AmpCode );
        }

        /// <summary>
        /// Steps the finger to the next user code, wrapping back to no annotation after the last.
        /// </summary>
        private void RotateClicks( FingerPosition fingerPosition )
        {
            var currentValue = this.EftsFileInfo.EftsFile.Annotations[fingerPosition];
            // IndexOf gives -1 for a value not in the list, such as null, so an unannotated finger
            // moves to the first key.
            var index = System.Array.IndexOf( _ampKeys, currentValue );
            index++;
            // Worked example with keys {"A","B"}: null gives -1 then 0, so "A"; "A" gives 1, so
            // "B"; "B" gives 2, which is past 1, so null. With no keys, 0 is past -1 and the
            // finger is cleared.
            if (index > _ampKeys.Length - 1)
            {
                SetAnnotation( fingerPosition, null );
            }
            else
            {
                SetAnnotation( fingerPosition, _ampKeys[index] );
            }
        }

        /// <summary>
        /// Clearing (null or empty value) goes through the same confirmation and file updates as
        /// setting a code.
        /// </summary>
        private void SetAnnotation( FingerPosition fingerPosition, string annotationValue )
        {
            // When the user declines, nothing in the file or the panel is touched.
            if (!AskToAnnotate( fingerPosition ))
                return;
            // The captured image is deleted before the annotation is stored, so a finger is not
            // left holding both.
            this.EftsFileInfo.EftsFile.Fingerprints.Delete( fingerPosition );
            this.EftsFileInfo.EftsFile.Annotations[fingerPosition] = annotationValue;
            this.EftsFileInfo.EftsFile.Annotations.DeleteFlatFingerprints( fingerPosition );

            // The colour comes from the file's own lookup for the new value; an empty result
            // becomes the clear gradient in SetFingerImageAnnotation.
            var color = this.EftsFileInfo.EftsFile.Annotations.GetAmpColor( annotationValue );
            this.SetFingerImageAnnotation( fingerPosition, annotationValue, color );
        }

        /// <summary>
        /// Returns true without asking when no image exists for the finger; otherwise the user's
        /// answer decides.
        /// </summary>
        private bool AskToAnnotate( FingerPosition fingerPosition )
        {
            if (!this.EftsFileInfo.EftsFile.Fingerprints.Exists( fingerPosition ))
                return true;
            return this.MessageBox.AskQuestion(
                "This fingerprint image was already captured.  Do you want to remove it so it can be annotated?",
               "Image Already Captured" );
        }

        /// <summary>
        /// Pushes one finger's value and colour into its two bound properties.
        /// </summary>
        private void SetFingerImageAnnotation( FingerPosition fingerPosition, string annotation, string color )
        {
            // Turns the dialog's empty "None" key into null so the view shows no annotation for
            // it.
            if (annotation == string.Empty)
                annotation = null;
            // Null or empty colour falls back to ColorGradients.Clear.
            if (string.IsNullOrEmpty( color ))
                color = ColorGradients.Clear;
            // Positions without a case here change no property.
            switch (fingerPosition)
            {
                case FingerPosition.RightThumb:
                    this.RightThumbAnnotation = annotation;
                    this.RightThumbColor = color;
                    break;
                case FingerPosition.RightIndex:
                    this.RightIndexAnnotation = annotation;
                    this.RightIndexColor = color;
                    break;
                case FingerPosition.RightMiddle:
                    this.RightMiddleAnnotation = annotation;
                    this.RightMiddleColor = color;
                    break;
                case FingerPosition.RightRing:
                    this.RightRingAnnotation = annotation;
                    this.RightRingColor = color;
                    break;
                case FingerPosition.RightLittle:
                    this.RightLittleAnnotation = annotation;
                    this.RightLittleColor = color;
                    break;
                case FingerPosition.LeftThumb:
                    this.LeftThumbAnnotation = annotation;
                    this.LeftThumbColor = color;
                    break;
                case FingerPosition.LeftIndex:
                    this.LeftIndexAnnotation = annotation;
                    this.LeftIndexColor = color;
                    break;
                case FingerPosition.LeftMiddle:
                    this.LeftMiddleAnnotation = annotation;
                    this.LeftMiddleColor = color;
                    break;
                case FingerPosition.LeftRing:
                    this.LeftRingAnnotation = annotation;
                    this.LeftRingColor = color;
                    break;
                case FingerPosition.LeftLittle:
                    this.LeftLittleAnnotation = annotation;
                    this.LeftLittleColor = color;
                    break;
            }
        }
        #region Annotations

        private string _rightThumbAnnotation;

        /// <summary>
        /// Null means the finger has no annotation; an empty string is never stored here.
        /// </summary>
        public string RightThumbAnnotation
        {
            get => _rightThumbAnnotation;
            set => SetProperty( ref _rightThumbAnnotation, value );
        }

        private string _rightThumbColor;

        /// <summary>
        /// Never null once set through SetFingerImageAnnotation, because of the Clear fallback.
        /// </summary>
        public string RightThumbColor
        {
            get => _rightThumbColor;
            set => SetProperty( ref _rightThumbColor, value );
        }

        private string _rightIndexAnnotation;

        public string RightIndexAnnotation
        {
            get => _rightIndexAnnotation;
            set => SetProperty( ref _rightIndexAnnotation, value );
        }

        private string _rightIndexColor;

        public string RightIndexColor
        {
            get => _rightIndexColor;
            set => SetProperty( ref _rightIndexColor, value );
        }

        private string _rightMiddleAnnotation;

        public string RightMiddleAnnotation
        {
            get => _rightMiddleAnnotation;
            set => SetProperty( ref _rightMiddleAnnotation, value );
        }

        private string _rightMiddleColor;

        public string RightMiddleColor
        {
            get => _rightMiddleColor;
            set => SetProperty( ref _rightMiddleColor, value );
        }

        private string _rightRingAnnotation;

        public string RightRingAnnotation
        {
            get => _rightRingAnnotation;
            set => SetProperty( ref _rightRingAnnotation, value );
        }

        private string _rightRingColor;

        public string RightRingColor
        {
            get => _rightRingColor;
            set => SetProperty( ref _rightRingColor, value );
        }

        private string _rightLittleAnnotation;

        public string RightLittleAnnotation
        {
            get => _rightLittleAnnotation;
            set => SetProperty( ref _rightLittleAnnotation, value );
        }

        private string _rightLittleColor;

        public string RightLittleColor
        {
            get => _rightLittleColor;
            set => SetProperty( ref _rightLittleColor, value );
        }

        private string _leftThumbAnnotation;

        public string LeftThumbAnnotation
        {
            get => _leftThumbAnnotation;
            set => SetProperty( ref _leftThumbAnnotation, value );
        }

        private string _leftThumbColor;

        public string LeftThumbColor
        {
            get => _leftThumbColor;
            set => SetProperty( ref _leftThumbColor, value );
        }

        private string _leftIndexAnnotation;
        public string LeftIndexAnnotation
        {
            get => _leftIndexAnnotation;
            set => SetProperty( ref _leftIndexAnnotation, value );
        }

        private string _leftIndexColor;

        public string LeftIndexColor
        {
            get => _leftIndexColor;
            set => SetProperty( ref _leftIndexColor, value );
        }

        private string _leftMiddleAnnotation;

        public string LeftMiddleAnnotation
        {
            get => _leftMiddleAnnotation;
            set => SetProperty( ref _leftMiddleAnnotation, value );
        }

        private string _leftMiddleColor;

        public string LeftMiddleColor
        {
            get => _leftMiddleColor;
            set => SetProperty( ref _leftMiddleColor, value );
        }

        private string _leftRingAnnotation;

        public string LeftRingAnnotation
        {
            get => _leftRingAnnotation;
            set => SetProperty( ref _leftRingAnnotation, value );
        }

        private string _leftRingColor;

        public string LeftRingColor
        {
            get => _leftRingColor;
            set => SetProperty( ref _leftRingColor, value );
        }

        private string _leftLittleAnnotation;

        public string LeftLittleAnnotation
        {
            get => _leftLittleAnnotation;
            set => SetProperty( ref _leftLittleAnnotation, value );
        }

        private string _leftLittleColor;

        public string LeftLittleColor
        {
            get => _leftLittleColor;
            set => SetProperty( ref _leftLittleColor, value );
        }

        #endregion
    }
}
