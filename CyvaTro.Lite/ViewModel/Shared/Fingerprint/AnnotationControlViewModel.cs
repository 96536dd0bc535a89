/*
 * Lets the user mark fingers with annotation values in the EFTS file held by the app store and
 * shows each finger's current value through ten bound properties. When MEF has set the imports,
 * existing annotations are loaded into those properties. Each finger click moves that finger
 * through a fixed cycle of values and, when a value is set, removes that finger's captured images.
 * The EFTS file is shared state: every change is written there first and then mirrored into the
 * matching property.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Lite.Abstract.Stores;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Shared.Fingerprint;

[Export]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class AnnotationControlViewModel : ObservableObject, IPartImportsSatisfiedNotification
{
	private ICommand? _fingerClickedCommand;
	private string _rightThumbAnnotation;
	private string _rightIndexAnnotation;
	private string _rightMiddleAnnotation;
	private string _rightRingAnnotation;
	private string _rightLittleAnnotation;
	private string _leftThumbAnnotation;
	private string _leftIndexAnnotation;
	private string _leftMiddleAnnotation;
	private string _leftRingAnnotation;
	private string _leftLittleAnnotation;

	public AnnotationControlViewModel() { }

	[Import]
	private IAppStore AppStore { get; set; }
	[Import]
	private IMessageBox MessageBox { get; set; }

	/// <summary>
	/// Called by MEF only after AppStore and MessageBox are set, so reading the store here is valid
	/// where the constructor could not.
	/// </summary>
	public void OnImportsSatisfied()
	{
		InitializeExistingAnnotations();
	}

	private void InitializeExistingAnnotations()
	{
		// Null entries are skipped, so only fingers that already have an annotation update their
		// property.
		foreach (Annotation? annotation in AppStore.ServiceStore.EftsFileInfo.EftsFile.Annotations) {
			if (annotation is not null) {
				SetFingerImageAnnotation(annotation.FingerPosition, annotation.Value);
			}
		}
	}

	#region Commands
	/// <summary>
	/// Each click moves the finger one step: null becomes "XX", "XX" becomes "UP", and "UP" goes
	/// back to null. Going to "XX" or "UP" needs confirmation when an image was already captured,
	/// and if the user declines nothing changes. Any other stored value is left as is.
	/// </summary>
	public ICommand FingerClickedCommand => _fingerClickedCommand
		?? (_fingerClickedCommand = new RelayCommand<FingerPosition>(fingerPosition => {
			if (AppStore.ServiceStore.EftsFileInfo.EftsFile.Annotations[fingerPosition] == "XX") {
				if (AskToAnnotate(fingerPosition)) {
					SetAnnotation(fingerPosition, "UP");
				}
			}
			else if (AppStore.ServiceStore.EftsFileInfo.EftsFile.Annotations[fingerPosition] == "UP") {
				// Clearing needs no prompt, because no image is removed.
				AppStore.ServiceStore.EftsFileInfo.EftsFile.Annotations[fingerPosition] = null;
				SetFingerImageAnnotation(fingerPosition, null);
			}
			else if (AppStore.ServiceStore.EftsFileInfo.EftsFile.Annotations[fingerPosition] is null) {
				if (AskToAnnotate(fingerPosition)) {
					SetAnnotation(fingerPosition, "XX");
				}
			}
		}));
	#endregion

	#region Private Methods
	/// <summary>
	/// The captured image is deleted before the annotation is stored, and then the flat prints for
	/// that finger are removed, so the file never holds both an image and an annotation for the
	/// same finger. The bound property is updated last.
	/// </summary>
	private void SetAnnotation(FingerPosition fingerPosition, string annotationValue)
	{
		AppStore.ServiceStore.EftsFileInfo.EftsFile.Fingerprints.Delete(fingerPosition);
		AppStore.ServiceStore.EftsFileInfo.EftsFile.Annotations[fingerPosition] = annotationValue;
		AppStore.ServiceStore.EftsFileInfo.EftsFile.Annotations.DeleteFlatFingerprints(fingerPosition);
		SetFingerImageAnnotation(fingerPosition, annotationValue);
	}
	/// <summary>
	/// Returns true without asking when no image exists for the finger; otherwise it returns the
	/// user's answer to the removal question.
	/// </summary>
	private bool AskToAnnotate(FingerPosition fingerPosition)
	{
		if (AppStore.ServiceStore.EftsFileInfo.EftsFile.Fingerprints.Exists(fingerPosition)) {
			return MessageBox.AskQuestion("This fingerprint image was already captured.  Do you want to remove it so it can be annotated?", "Image Already Captured");
		}

		return true;
	}
	/// <summary>
	/// Maps a finger position to its bound property. Positions other than the ten named fingers are
	/// ignored, so they never reach the view.
	/// </summary>
	private void SetFingerImageAnnotation(FingerPosition fingerPosition, string annotation)
	{
		switch (fingerPosition) {
			case FingerPosition.RightThumb:
				RightThumbAnnotation = annotation;
				break;
			case FingerPosition.RightIndex:
				RightIndexAnnotation = annotation;
				break;
			case FingerPosition.RightMiddle:
				RightMiddleAnnotation = annotation;
				break;
			case FingerPosition.RightRing:
				RightRingAnnotation = annotation;
				break;
			case FingerPosition.RightLittle:
				RightLittleAnnotation = annotation;
				break;
			case FingerPosition.LeftThumb:
				LeftThumbAnnotation = annotation;
				break;
			case FingerPosition.LeftIndex:
				LeftIndexAnnotation = annotation;
				break;
			case FingerPosition.LeftMiddle:
				LeftMiddleAnnotation = annotation;
				break;
			case FingerPosition.LeftRing:
				LeftRingAnnotation = annotation;
				break;
			case FingerPosition.LeftLittle:
				LeftLittleAnnotation = annotation;
				break;
			default:
				break;
		}
	}
	#endregion

	#region Properties
	/// <summary>
	/// One property per finger, each holding the annotation value shown on that finger, or null
	/// when it has none.
	/// </summary>
	public string RightThumbAnnotation
	{
		get => _rightThumbAnnotation;
		set => SetProperty(ref _rightThumbAnnotation, value);
	}
	public string RightIndexAnnotation
	{
		get => _rightIndexAnnotation;
		set => SetProperty(ref _rightIndexAnnotation, value);
	}
	public string RightMiddleAnnotation
	{
		get => _rightMiddleAnnotation;
		set => SetProperty(ref _rightMiddleAnnotation, value);
	}
	public string RightRingAnnotation
	{
		get => _rightRingAnnotation;
		set => SetProperty(ref _rightRingAnnotation, value);
	}
	public string RightLittleAnnotation
	{
		get => _rightLittleAnnotation;
		set => SetProperty(ref _rightLittleAnnotation, value);
	}
	public string LeftThumbAnnotation
	{
		get => _leftThumbAnnotation;
		set => SetProperty(ref _leftThumbAnnotation, value);
	}
	public string LeftIndexAnnotation
	{
		get => _leftIndexAnnotation;
		set => SetProperty(ref _leftIndexAnnotation, value);
	}
	public string LeftMiddleAnnotation
	{
		get => _leftMiddleAnnotation;
		set => SetProperty(ref _leftMiddleAnnotation, value);
	}
	public string LeftRingAnnotation
	{
		get => _leftRingAnnotation;
		set => SetProperty(ref _leftRingAnnotation, value);
	}
	public string LeftLittleAnnotation
	{
		get => _leftLittleAnnotation;
		set => SetProperty(ref _leftLittleAnnotation, value);
	}
	#endregion
}
