/*
 * Keeps one annotation value per finger position as subfields of a single field in the first
 * demographics record. Each subfield holds a finger code in one column and a value in another.
 * Initialize must run first: it reads from the validation rules the record number, both column
 * numbers and the allowed positions, and until then the columns are 0. The indexer does all reads
 * and writes. A write raises Changed and, when flat positions are allowed, recomputes the slap
 * position's annotation from its pieces. Exists, GetExpectedDigits and UpdateSlapAnnotations all
 * use the annotation type that the value column maps to.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Standard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CyvaTro.Efts.Extension
{
    public class Annotations : IAnnotations, IEnumerable<Annotation>
    {
        /// <summary>
        /// The file whose validation rules, demographics and fingerprints every member reads or
        /// changes.
        /// </summary>
        private readonly EftsFile _efts;
        /// <summary>
        /// Filled only by Initialize; the indexer setter ignores any position not in this array.
        /// </summary>
        private FingerPosition[]? _allowedFingerPositions;
        private CaptureProfile? _captureProfile;

        /// <summary>
        /// Record Number of the field
        /// </summary>
        private int ampRecordNumber;

        /// <summary>
        /// Column number of the Annotation Identifier
        /// </summary>
        private int fgpColumnNumber;

        /// <summary>
        /// Column of the AMP_VALUE
        /// </summary>
        private int valueColumnNumber;

        /// <summary>
        /// Column numbers added as empty items to each new subfield, after the finger code and
        /// value items.
        /// </summary>
        public int[] CustomColumns { get; set; } = Array.Empty<int>();

        internal Annotations(EftsFile efts)
        {
            _efts = efts;
        }

        /// <summary>
        /// Each of the three validation lookups can be null, and then its settings keep their
        /// defaults. RecordNumber and ColumnNumber are unwrapped with !, so a rule that is present
        /// but has a null number throws here.
        /// </summary>
        public void Initialize()
        {
            var field = _efts.Validation.GetAmpField();
            if (field != null)
                ampRecordNumber = field.RecordNumber!.Value;

            var fingerValidation = _efts.Validation.GetAmpFGPColumn();
            if (fingerValidation != null)
            {
                fgpColumnNumber = fingerValidation.ColumnNumber!.Value;
                // Allowed keys are parsed as FingerPosition names, so Enum.Parse throws on any key
                // that is not a member name.
                _allowedFingerPositions = fingerValidation.Values.ItemsSource.Keys
                    .Select(x => (FingerPosition)Enum.Parse(typeof(FingerPosition), x))
                    .ToArray();

                // True if any allowed position is flat; this switches on slap recomputation after
                // every indexer write.
                SlapsAllowed = Array.Exists(_allowedFingerPositions, x => x.IsFlat());
            }

            var valueValidation = _efts.Validation.GetAmpValueColumn();
            if (valueValidation != null)
                valueColumnNumber = valueValidation.ColumnNumber!.Value;
        }

        public bool SlapsAllowed { get; private set; }

        /// <summary>
        /// Looked up again on every access, and when no field exists one is added to the first
        /// demographics record, so even reads such as Count can create the field.
        /// </summary>
        private Field AnnotationField
        {
            get
            {
                var @field = _efts.Validation.GetAmpField().GetField();
                return @field ?? _efts.Demographics[0].AddField(ampRecordNumber);
            }
        }

        /// <summary>
        /// A profile set here overrides the fingerprints' profile; setting null falls back to it
        /// again.
        /// </summary>
        public CaptureProfile? CaptureProfile
        {
            get => _captureProfile ?? _efts.Fingerprints.CaptureProfile;
            set => _captureProfile = value;
        }

        /// <summary>
        /// Returns null for a null position, for a position with no subfield, or when the subfield
        /// is too short to reach the value column.
        /// </summary>
        public string? this[FingerPosition? fingerPosition]
        {
            get
            {
                if (fingerPosition == null) return null;
                var subField = GetSubfield((FingerPosition)fingerPosition);
                if (subField == null || subField.Count <= valueColumnNumber) return null;
                return subField[valueColumnNumber];
            }

            // A null or empty value deletes the position's whole subfield; on a position with no
            // subfield it does nothing and raises no event.
            set
            {
                if (fingerPosition == null) return;
                if (!_allowedFingerPositions.Contains((FingerPosition)fingerPosition)) return;

                var subField = GetSubfield((FingerPosition)fingerPosition);
                var fingerCode = GetFingerCode(fingerPosition);

                if (subField != null)
                {
                    if (string.IsNullOrEmpty(value))
                        AnnotationField.RemoveAt(subField.Index);
                    else
                        subField[valueColumnNumber] = value;
                }
                else
                {
                    if (string.IsNullOrEmpty(value)) return;
                    // The insertion point keeps subfields sorted by finger code, so a new entry is
                    // never simply appended.
                    var position = GetNextAnnotationIndex(fingerCode);
                    subField = AnnotationField.InsertSubField(position);

                    subField.Add(new InformationItem(subField, fgpColumnNumber) { Value = fingerCode });
                    subField.Add(new InformationItem(subField, valueColumnNumber) { Value = value });
                    if (CustomColumns?.Length > 0)
                    {
                        foreach (var index in CustomColumns)
                            subField.Add(new InformationItem(subField, index));
                    }
                }

                // Fires for removals as well as writes, and before the slap update, which writes
                // through this indexer again and so raises a second Changed for the slap target.
                OnChanged(fingerPosition);

                // This does not recurse further because UpdateSlapAnnotations returns at once for
                // slap targets.
                if (SlapsAllowed)
                    UpdateSlapAnnotations((FingerPosition)fingerPosition);
            }
        }

        private Annotation? GetAnnotation(FingerPosition fingerPosition)
        {
            var subField = GetSubfield(fingerPosition);
            if (subField == null || subField.Count <= valueColumnNumber) return null;

            return new Annotation
            {
                Value = subField[valueColumnNumber],
                FingerPosition = fingerPosition
            };
        }

        /// <summary>
        /// Maps a single finger to its slap image, choosing the both-thumbs mapping under that
        /// profile. It then derives the slap's annotation from the types of its pieces.
        /// </summary>
        public void UpdateSlapAnnotations(FingerPosition fingerPosition)
        {
            if (!_allowedFingerPositions.Contains(fingerPosition)) return;
            if (FingerPositionExtensions.SlapTargets.Contains(fingerPosition)) return;
            var targetFingerPosition = CaptureProfile == Enums.CaptureProfile.Type14SlapsBothThumbs
                ? fingerPosition.GetSlapTargetBothThumbs()
                : fingerPosition.GetSlapTarget();

            var annotationTypes = targetFingerPosition.GetPieces().Select(GetAnnotationType);
            // If every piece is Printable, the slap gets the printable value. If any piece has no
            // annotation, the slap annotation is cleared.
            if (annotationTypes.Any(x => x == null || x == AnnotationType.Printable))
            {
                if (annotationTypes.All(x => x == AnnotationType.Printable))
                    this[targetFingerPosition] = _efts.Validation.GetSlapAmpValue(AnnotationType.Printable);
                else
                    this[targetFingerPosition] = null;

                return;
            }

            // One temporarily missing piece outweighs permanent ones. For example, pieces
            // NotPrintable, TempNotPrintable, NotPrintable give TempNotPrintable.
            if (annotationTypes.Any(x => x == AnnotationType.TempNotPrintable))
            {
                this[targetFingerPosition] = _efts.Validation.GetSlapAmpValue(AnnotationType.TempNotPrintable);
                return;
            }

            // Reached only when every piece is annotated and none is Printable or
            // TempNotPrintable.
            this[targetFingerPosition] = _efts.Validation.GetSlapAmpValue(AnnotationType.NotPrintable);
        }

        public int Count => AnnotationField?.Count ?? 0;

        /// <summary>
        /// Counts pieces that are unannotated or Printable, so a position whose four pieces include
        /// one NotPrintable gives 3.
        /// </summary>
        public int GetExpectedDigits(FingerPosition fingerPosition)
        {
            return fingerPosition.GetPieces().Sum(AddIfExpected);
        }

        /// <summary>
        /// True only when every piece carries an annotation whose type is not Printable; a single
        /// unannotated or Printable piece makes it false.
        /// </summary>
        public bool Exists(FingerPosition fingerPosition)
        {
            return !(fingerPosition
                .GetPieces()
                .Select(GetAnnotationType)
                .Any(x => x == null || x == AnnotationType.Printable));
        }

        private int AddIfExpected(FingerPosition fingerPosition)
        {
            var annotationType = GetAnnotationType(fingerPosition);
            return annotationType == null || annotationType == AnnotationType.Printable ? 1 : 0;
        }

        private AnnotationType? GetAnnotationType(FingerPosition fingerPosition)
        {
            return GetAmpAnnotationType(fingerPosition);
        }

        protected virtual void OnChanged(FingerPosition? position)
        {
            if (position == null) return;
            Changed?.Invoke(this, new FingerPositionEventArgs((FingerPosition)position));
        }

        public event EventHandler<FingerPositionEventArgs>? Changed;

        /// <summary>
        /// Converts the position with ToEfts, the same form stored in the finger-code column and
        /// compared by GetSubfield.
        /// </summary>
        private static string? GetFingerCode(FingerPosition? fingerPosition)
        {
            return fingerPosition == null ? null :
                ((FingerPosition)fingerPosition).ToEfts();
        }

        /// <summary>
        /// Linear scan that returns the first subfield whose finger-code column equals the
        /// position's code.
        /// </summary>
        private SubField? GetSubfield(FingerPosition position)
        {
            var field = AnnotationField;
            if (field == null) return null;
            return field.FirstOrDefault(subfield => subfield[fgpColumnNumber] == GetFingerCode(position));
        }

        /// <summary>
        /// Turns an index within a captured hand image into a finger, skipping fingers that Exists
        /// reports as annotated. For both thumbs, index 0 is the left thumb unless it is annotated,
        /// and every other case is the right thumb. Single-thumb hands keep FingerName's mapping,
        /// and any other hand position is returned unchanged.
        /// </summary>
        public FingerPosition GetFingerPosition(FingerPosition handPosition, int fingerIndex)
        {
            var fingerPosition = FingerName.GetFingerPosition(handPosition, fingerIndex);

            // Choose the thumb that is missing
            if (handPosition == FingerPosition.PlainBothThumbs)
            {
                if (fingerIndex == 0 && !Exists(FingerPosition.LeftThumb))
                    return FingerPosition.LeftThumb;
                return FingerPosition.RightThumb;
            }

            // If the left middle is scanned, then the left index is index 1
            if (handPosition == FingerPosition.PlainLeftFour)
            {
                // The bound is re-read after each decrement, so every annotated finger from
                // LeftLittle down shifts the result one place lower and widens the range checked.
                for (var fp = FingerPosition.LeftLittle; fp >= fingerPosition; fp--)
                {
                    if (Exists(fp))
                        fingerPosition--;
                }
                return fingerPosition;
            }

            // If the right middle is scanned, then the right index is index 2
            if (handPosition == FingerPosition.PlainRightFour)
            {
                // This mirrors the left-hand loop, stepping up from RightIndex and moving the
                // result one place higher for each annotated finger.
                for (var fp = FingerPosition.RightIndex; fp <= fingerPosition; fp++)
                {
                    if (Exists(fp))
                        fingerPosition++;
                }
                return fingerPosition;
            }

            if (handPosition == FingerPosition.PlainRightThumb ||
                handPosition == FingerPosition.PlainLeftThumb)
                return fingerPosition;
            return handPosition;
        }

        /// <summary>
        /// Deletes the plain images that contain this finger; a thumb removes both its single-thumb
        /// image and the both-thumbs image. Other positions delete nothing.
        /// </summary>
        public void DeleteFlatFingerprints(FingerPosition fingerPosition)
        {
            switch (fingerPosition)
            {
                case FingerPosition.RightThumb:
                    _efts.Fingerprints.Delete(FingerPosition.PlainRightThumb);
                    _efts.Fingerprints.Delete(FingerPosition.PlainBothThumbs);
                    break;
                case FingerPosition.LeftThumb:
                    _efts.Fingerprints.Delete(FingerPosition.PlainLeftThumb);
                    _efts.Fingerprints.Delete(FingerPosition.PlainBothThumbs);
                    break;
                case FingerPosition.RightIndex:
                case FingerPosition.RightMiddle:
                case FingerPosition.RightRing:
                case FingerPosition.RightLittle:
                    _efts.Fingerprints.Delete(FingerPosition.PlainRightFour);
                    break;
                case FingerPosition.LeftIndex:
                case FingerPosition.LeftMiddle:
                case FingerPosition.LeftRing:
                case FingerPosition.LeftLittle:
                    _efts.Fingerprints.Delete(FingerPosition.PlainLeftFour);
                    break;
            }
        }

        /// <summary>
        /// Removes every subfield, and can first create the field through AnnotationField.
        /// </summary>
        public void DeleteAll()
        {
            AnnotationField?.Clear();
        }

        /// <summary>
        /// Follows the enum's declaration order, not subfield order, and does one subfield scan per
        /// enum member.
        /// </summary>
        public IEnumerator<Annotation> GetEnumerator()
        {
            foreach (FingerPosition item in typeof(FingerPosition).GetEnumValues())
            {
                var annotation = GetAnnotation(item);
                if (annotation != null)
                    yield return annotation;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Returns the allowed value codes from the value column's validation rule.
        /// </summary>
        public Dictionary<string, string> GetAmpValues()
        {
            return _efts.Validation.GetAmpValueColumn().Values.ItemsSource;
        }

        /// <summary>
        /// Looks the value up among the allowable values and casts the item at index 2 to int and
        /// then AnnotationType; the result is null when the lookup returns null.
        /// </summary>
        public AnnotationType? GetAmpAnnotationType(string? ampValue)
        {
            var allowableValue = _efts.Validation.GetAmpValueColumn().Values.AllowableValueCollection[ampValue!];
            return allowableValue == null ? null : (AnnotationType?)(int)allowableValue[2];
        }

        /// <summary>
        /// GetAnnotationType calls this, so every type decision starts from the value read through
        /// the indexer.
        /// </summary>
        public AnnotationType? GetAmpAnnotationType(FingerPosition fingerPosition)
        {
            var value = this[fingerPosition];
            return GetAmpAnnotationType(value);
        }

        /// <summary>
        /// Any value whose type is not one of the three listed maps to Clear.
        /// </summary>
        public string GetAmpColor(string ampValue)
        {
            var annotationType = GetAmpAnnotationType(ampValue);
            return annotationType switch
            {
                AnnotationType.NotPrintable => ColorGradients.Red,
                AnnotationType.TempNotPrintable => ColorGradients.Blue,
                AnnotationType.Printable => ColorGradients.Yellow,
                _ => ColorGradients.Clear
            };
        }

        /// <summary>
        /// Returns the first index whose column-0 code sorts at or after the new code, comparing
        /// two characters ordinally. With codes 01 and 03 present, 02 gets index 1, and an empty
        /// field gives 0.
        /// </summary>
        private int GetNextAnnotationIndex(string fingerCode)
        {
            for (var i = 0; i < AnnotationField.Count; i++)
            {
                var result =
                    string.CompareOrdinal(fingerCode, 0, AnnotationField[i, 0], 0, 2);
                if (result <= 0) return i;
            }
            // Go at the end
            return AnnotationField.Count;
        }
    }
}
