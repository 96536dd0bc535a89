/*
 * Holds the values behind a quality display for both hands. There is one selection flag per hand
 * and one nullable NFIQ score per finger. Callers record each finger's annotation first and then
 * push a score for a position. That position is expanded into single fingers, and each finger
 * receives the score or null depending on its recorded annotation. Every setter raises change
 * notification only when the value actually changes.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Messages;

namespace CyvaTro.Fingerprint.ViewModel;

[PartCreationPolicy(CreationPolicy.NonShared)]
public class FingerprintQualityViewModel : ObservableObject
{
    /// <summary>
    /// GetSide decides which flags change; Both sets both hands, and any other side leaves both
    /// flags untouched.
    /// </summary>
    public void SetHandSelection(FingerPosition fingerPosition, bool selected)
    {
        switch (fingerPosition.GetSide())
        {
            case Side.Right:
                RightHandSelected = selected;
                break;
            case Side.Left:
                LeftHandSelected = selected;
                break;
            case Side.Both:
                RightHandSelected = selected;
                LeftHandSelected = selected;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Selection flag for the left hand, set by SetHandSelection for Left and Both.
    /// </summary>
    private bool _leftHandSelected;
    public bool LeftHandSelected
    {
        get => _leftHandSelected;
        set => SetProperty(ref _leftHandSelected, value);
    }
    /// <summary>
    /// Selection flag for the right hand, set by SetHandSelection for Right and Both.
    /// </summary>
    private bool _rightHandSelected;
    public bool RightHandSelected
    {
        get => _rightHandSelected;
        set => SetProperty(ref _rightHandSelected, value);
    }

    /// <summary>
    /// Maps each finger to its annotation; a null value is a real entry, and it differs from having
    /// no entry at all.
    /// </summary>
    Dictionary<FingerPosition, AnnotationType?> _annotations = [];
    /// <summary>
    /// Inserts or overwrites, so calling again for the same finger replaces the earlier annotation
    /// and never adds a duplicate.
    /// </summary>
    public void SetFingerMissing(FingerPosition fingerPosition, AnnotationType? annotationType)
    {
        if (_annotations.ContainsKey(fingerPosition))
        {
            _annotations[fingerPosition] = annotationType;
        }
        else
        {
            _annotations.Add(fingerPosition, annotationType);
        }
    }

    /// <summary>
    /// GetPieces splits the position into fingers, and each finger gets the hand score unless it
    /// has no entry or its annotation is neither null nor Printable. Example with score q,
    /// RightIndex→null, RightMiddle→Printable, RightRing→another type and no RightLittle entry:
    /// index and middle get q, while ring and little get null.
    /// </summary>
    public void SetFingerImageQuality(FingerPosition fingerPosition, NfiqQualityScore? handQuality)
    {
        foreach (var item in fingerPosition.GetPieces())
        {
            NfiqQualityScore? fingerQuality = handQuality;
            if (!_annotations.TryGetValue(item, out var annotation) || (annotation != null && annotation != AnnotationType.Printable))
            {
                fingerQuality = null;
            }
            // Pieces that are not one of the ten single fingers match no case and are ignored.
            switch (item)
            {
                case FingerPosition.RightThumb: RightThumbQuality = fingerQuality; break;
                case FingerPosition.RightIndex: RightIndexQuality = fingerQuality; break;
                case FingerPosition.RightMiddle: RightMiddleQuality = fingerQuality; break;
                case FingerPosition.RightRing: RightRingQuality = fingerQuality; break;
                case FingerPosition.RightLittle: RightLittleQuality = fingerQuality; break;
                case FingerPosition.LeftThumb: LeftThumbQuality = fingerQuality; break;
                case FingerPosition.LeftIndex: LeftIndexQuality = fingerQuality; break;
                case FingerPosition.LeftMiddle: LeftMiddleQuality = fingerQuality; break;
                case FingerPosition.LeftRing: LeftRingQuality = fingerQuality; break;
                case FingerPosition.LeftLittle: LeftLittleQuality = fingerQuality; break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The ten per-finger scores follow; null means that finger has no score, either because none
    /// was given or because its annotation blocked one.
    /// </summary>
    private NfiqQualityScore? _rightThumbQuality;
    public NfiqQualityScore? RightThumbQuality
    {
        get => _rightThumbQuality;
        set => SetProperty(ref _rightThumbQuality, value);
    }
    private NfiqQualityScore? _rightIndexQuality;
    public NfiqQualityScore? RightIndexQuality
    {
        get => _rightIndexQuality;
        set => SetProperty(ref _rightIndexQuality, value);
    }
    private NfiqQualityScore? _rightMiddleQuality;
    public NfiqQualityScore? RightMiddleQuality
    {
        get => _rightMiddleQuality;
        set => SetProperty(ref _rightMiddleQuality, value);
    }
    private NfiqQualityScore? _rightRingQuality;
    public NfiqQualityScore? RightRingQuality
    {
        get => _rightRingQuality;
        set => SetProperty(ref _rightRingQuality, value);
    }
    private NfiqQualityScore? _rightLittleQuality;
    public NfiqQualityScore? RightLittleQuality
    {
        get => _rightLittleQuality;
        set => SetProperty(ref _rightLittleQuality, value);
    }
    private NfiqQualityScore? _leftThumbQuality;
    public NfiqQualityScore? LeftThumbQuality
    {
        get => _leftThumbQuality;
        set => SetProperty(ref _leftThumbQuality, value);
    }
    private NfiqQualityScore? _leftIndexQuality;
    public NfiqQualityScore? LeftIndexQuality
    {
        get => _leftIndexQuality;
        set => SetProperty(ref _leftIndexQuality, value);
    }
    private NfiqQualityScore? _leftMiddleQuality;
    public NfiqQualityScore? LeftMiddleQuality
    {
        get => _leftMiddleQuality;
        set => SetProperty(ref _leftMiddleQuality, value);
    }
    private NfiqQualityScore? _leftRingQuality;
    public NfiqQualityScore? LeftRingQuality
    {
        get => _leftRingQuality;
        set => SetProperty(ref _leftRingQuality, value);
    }
    private NfiqQualityScore? _leftLittleQuality;
    public NfiqQualityScore? LeftLittleQuality
    {
        get => _leftLittleQuality;
        set => SetProperty(ref _leftLittleQuality, value);
    }
}
