/*
 * Puts the Type 4, Type 7 and Type 14 fingerprint collections of one EftsFile behind a single API,
 * and uses the RecordType property to pick which collection each call touches. RecordType and
 * CaptureProfile each keep a value that was assigned to them. Without one, they infer a value from
 * which collections hold records, checking Type 4, then Type 14, then Type 7, and for the profile
 * also Type 15 palms. Most members switch on RecordType, forward to the matching collection, and
 * return null or do nothing for any other record type. Delete raises Changed for each position,
 * while the setters raise no event.
 */
using System;
using System.Drawing;
using System.Linq;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Standard;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Efts.Extension
{
    /// <summary>
    /// Provides top level access to the captured fingerprints, caches the recordtype and profile, as well as smart handling of types
    /// </summary>
    public class Fingerprints : IFingerprints
    {
        /// <summary>
        /// The owning file, whose collections every member reads and changes; apart from the two
        /// overrides below, this class stores no record data of its own.
        /// </summary>
        private readonly EftsFile _efts;
        /// <summary>
        /// Explicit override for RecordType; while it holds the enum's default value, the getter
        /// infers the type instead.
        /// </summary>
        private RecordType _recordType;
        /// <summary>
        /// Explicit override for CaptureProfile; it is ignored while it equals CaptureProfile.None.
        /// </summary>
        private CaptureProfile _captureProfile;

        /// <summary>
        /// Binds the wrapper to a single file for its lifetime; the reference is readonly.
        /// </summary>
        internal Fingerprints(EftsFile efts)
        {
            _efts = efts;
        }

        public RecordType RecordType
        {
            get
            {
                // An assigned value wins. The inferred value below is never stored, so it is
                // worked out again on every read and follows records as they are added or removed.
                if (_recordType != default(RecordType))
                    return _recordType;

                // Type 4 is checked first, so a file holding both Type 4 and Type 14 records
                // resolves to Type 4.
                if (_efts.Fingerprints04.Count > 0)
                {
                    return RecordType.FingerprintsType4;
                }

                if (_efts.Fingerprints14.Count > 0)
                {
                    return RecordType.FingerprintsType14;
                }

                if (_efts.Fingerprints07.Count > 0)
                {
                    return RecordType.FingerprintsType7;
                }
                // An empty file defaults to Type 4, so setters called on a new file write Type 4
                // records unless RecordType was assigned first. RecordType.Palms is never inferred
                // here; it applies only when set explicitly.
                return RecordType.FingerprintsType4;
            }
            // Assigning the enum's default value turns inference back on.
            set { _recordType = value; }
        }

        /// <summary>
        /// What is the capture profile type used in the collection
        /// </summary>
        /// <remarks>
        /// Both thumb profiles will have 10 entries in the file
        /// the check for 14s with a record for one or both thumbs requires checking for a non-live scan in the annotations
        /// if the thumb finger position does not exist in fingerprint entries 
        /// but does exist in the annotations the user scanned an image and 
        /// selected live scan=no, therefore the record is a none finger impression 
        /// with the both thumb profile
        /// </remarks>
        public CaptureProfile CaptureProfile
        {
            get
            {
                // An assigned profile other than None takes precedence; like RecordType, the
                // inferred profile is not cached.
                if (_captureProfile != CaptureProfile.None)
                    return _captureProfile;

                if (_efts.Fingerprints04.Count > 0)
                {
                    return CaptureProfile.Type04;
                }

                if (_efts.Fingerprints14.Count > 0)
                {
                    // Exists goes through the RecordType getter, which resolves to Type 14 here
                    // unless RecordType was assigned otherwise. The both-thumbs profile is chosen
                    // when a plain both-thumbs record exists, or when only an annotation names
                    // that position; a null Annotations counts as no annotation.
                    if (Exists(FingerPosition.PlainBothThumbs) || (_efts.Annotations?.Exists(FingerPosition.PlainBothThumbs) ?? false))
                        return CaptureProfile.Type14SlapsBothThumbs;
                    return CaptureProfile.Type14Slaps;
                }

                if (_efts.Fingerprints07.Count > 0)
                {
                    return CaptureProfile.Type07;
                }

                // Palms are consulted only after all three fingerprint collections are empty.
                if (_efts.Palms15.Count > 0)
                {
                    return CaptureProfile.Type15Palms;
                }

                // The result for a file with no fingerprint or palm records.
                return CaptureProfile.None;
            }
            set { _captureProfile = value; }
        }

        public bool IsUncaptured(FingerPosition fingerPosition)
        {
            // A position counts as uncaptured only when it has neither a record in the collection
            // for the current RecordType nor an annotation.
            return !Exists(fingerPosition) && !_efts.Annotations.Exists(fingerPosition);
        }

        /// <summary>
        /// Gets the count of fingerprints
        /// </summary>
        public int Count
        {
            get
            {
                // Sums all three fingerprint collections whatever RecordType is, and leaves out
                // Type 15 palms, so Count can be nonzero while Exists finds nothing for the
                // current type.
                return _efts.Fingerprints04.Count + _efts.Fingerprints07.Count + _efts.Fingerprints14.Count;
            }
        }

        /// <summary>
        /// Reports whether the indicated position has a fingerprint
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool Exists(FingerPosition position)
        {
            // Looks only in the collection selected by RecordType; a record at the same position
            // in another collection is not seen.
            return GetRecord(position, RecordType) != null;
        }

        /// <summary>
        /// Is there at least one fingerprint in the collection
        /// </summary>
        /// <returns></returns>
        public bool Any()
        {
            // Based on Count, so a record in any of the three collections counts even when
            // RecordType selects a different one.
            return Count > 0;
        }

        /// <summary>
        /// Remove all existing fingerprints
        /// </summary>
        public void Clear()
        {
            // Clears all three collections directly instead of going through Delete, so no Changed
            // event is raised and any RecordType override stays in place.
            _efts.Fingerprints04.Clear();
            _efts.Fingerprints07.Clear();
            _efts.Fingerprints14.Clear();
        }

        private IRecord GetRecord(FingerPosition position, RecordType recordType)
        {
            // Any record type other than 4, 7 or 14, including Palms, maps to null, which Exists
            // reports as absent.
            return recordType switch
            {
                RecordType.FingerprintsType4 => _efts.Fingerprints04[position],
                RecordType.FingerprintsType7 => _efts.Fingerprints07[position],
                RecordType.FingerprintsType14 => _efts.Fingerprints14[position],
                _ => null,
            };
        }

        /// <summary>
        /// fingerprint changed event which returns the finger position if possible
        /// </summary>
       
        public virtual void OnChanged(FingerPosition? position)
        {
            // A null position suppresses the event instead of raising it without a position.
            if (!position.HasValue)
                return;

            // The null-conditional invoke skips the call when no handler is subscribed.
            Changed?.Invoke(this, new FingerPositionEventArgs(position.Value));
        }

        public event EventHandler<FingerPositionEventArgs> Changed;

        public void Delete(FingerPosition position)
        {
            // Only the collection for the current RecordType is touched; other record types remove
            // nothing but still go on to raise the event.
            switch (RecordType)
            {
                case RecordType.FingerprintsType4:
                    _efts.Fingerprints04.Remove(position);
                    break;
                case RecordType.FingerprintsType7:
                    _efts.Fingerprints07.Remove(position);
                    break;
                case RecordType.FingerprintsType14:
                    _efts.Fingerprints14.Remove(position);
                    break;
            }

            // Raised whether or not a record existed at the position.
            OnChanged(position);
        }

        public void DeleteAll()
        {
            // Calls Delete once for each defined FingerPosition value, so Changed fires once per
            // value, including positions that had no record; Clear, by contrast, empties every
            // collection silently.
            foreach (FingerPosition pos in Enum.GetValues(typeof(FingerPosition)))
            {
                Delete(pos);
            }
        }

        public void UpdateAgency()
        {
            // Only the Type 14 collection gets an agency update. It takes the transaction's ORI
            // value, so _efts.Transaction is dereferenced and must be set.
            if (RecordType == RecordType.FingerprintsType14)
            {
                _efts.Fingerprints14.UpdateAgency(_efts.Transaction.ORI);
            }
        }

        /// <summary>
        /// Get the raw data as an int byte array to go to the UI
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public byte[] GetBitmapData(FingerPosition? position)
        {
            // This getter and those below dispatch on the current RecordType and return null for
            // any type other than 4, 7 and 14.
            return RecordType switch
            {
                RecordType.FingerprintsType4 => _efts.Fingerprints04.GetBitmapData(position),
                RecordType.FingerprintsType7 => _efts.Fingerprints07.GetBitmapData(position),
                RecordType.FingerprintsType14 => _efts.Fingerprints14.GetBitmapData(position),
                _ => null,
            };
        }

        /// <summary>
        /// Converts the raw data to a Bitmap
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public Bitmap GetBitmap(FingerPosition? position)
        {
            return RecordType switch
            {
                RecordType.FingerprintsType4 => _efts.Fingerprints04.GetBitmap(position),
                RecordType.FingerprintsType7 => _efts.Fingerprints07.GetBitmap(position),
                RecordType.FingerprintsType14 => _efts.Fingerprints14.GetBitmap(position),
                _ => null,
            };
        }

        /// <summary>
        /// Gets the raw bytes from the bitmapdata array used as a compare convert to/from EFTS without losing data
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public byte[] GetRawImageData(FingerPosition? position)
        {
            return RecordType switch
            {
                RecordType.FingerprintsType4 => _efts.Fingerprints04.GetRawImageData(position),
                RecordType.FingerprintsType7 => _efts.Fingerprints07.GetRawImageData(position),
                RecordType.FingerprintsType14 => _efts.Fingerprints14.GetRawImageData(position),
                _ => null,
            };
        }

        public byte[] GetDATImageData(FingerPosition? position)
        {
            // The null-conditional returns null instead of throwing when the indexer yields no
            // record at the position.
            return RecordType switch
            {
                RecordType.FingerprintsType4 => _efts.Fingerprints04[position]?.DAT,
                RecordType.FingerprintsType7 => _efts.Fingerprints07[position]?.DAT,
                RecordType.FingerprintsType14 => _efts.Fingerprints14[position]?.DAT,
                _ => null,
            };
        }
        
        public Size? GetImageSize(FingerPosition? position)
        {
            // Size and resolution are nullable, so an unsupported RecordType can report null
            // rather than a zero value.
            return RecordType switch
            {
                RecordType.FingerprintsType4 => _efts.Fingerprints04.GetImageSize(position),
                RecordType.FingerprintsType7 => _efts.Fingerprints07.GetImageSize(position),
                RecordType.FingerprintsType14 => _efts.Fingerprints14.GetImageSize(position),
                _ => null,
            };
        }

        public int? GetImageResolution(FingerPosition? position)
        {
            return RecordType switch
            {
                RecordType.FingerprintsType4 => _efts.Fingerprints04.GetImageResolution(position),
                RecordType.FingerprintsType7 => _efts.Fingerprints07.GetImageResolution(position),
                RecordType.FingerprintsType14 => _efts.Fingerprints14.GetImageResolution(position),
                _ => null,
            };
        }

        public void SetFingerprint(FingerPosition? position, byte[] rawData, Size size)
        {
            // A read-only file silently ignores the write; callers get no error, and unlike Delete
            // this method raises no Changed event.
            if (_efts.IsReadOnly)
                return;

            // Record types other than 4, 7 and 14 fall through without effect.
            switch (RecordType)
            {
                case RecordType.FingerprintsType4:
                    _efts.Fingerprints04.SetFingerprint(position, rawData, size);
                    break;
                case RecordType.FingerprintsType7:
                    _efts.Fingerprints07.SetFingerprint(position, rawData, size);
                    break;
                case RecordType.FingerprintsType14:
                    _efts.Fingerprints14.SetFingerprint(position, rawData, size);
                    break;
            }
        }

        public void SetFingerprint(FingerPosition position, string fileName)
        {
            // Same read-only guard as above; for Type 4 and Type 7 the collection loads the image
            // from the named file.
            if (_efts.IsReadOnly)
                return;

            switch (RecordType)
            {
                case RecordType.FingerprintsType4:
                    _efts.Fingerprints04.ImportImage(position, fileName);
                    break;
                case RecordType.FingerprintsType7:
                    _efts.Fingerprints07.ImportImage(position, fileName);
                    break;
                case RecordType.FingerprintsType14:
                    throw new NotImplementedException("Not added yet");
            }
        }

        public void SetFingerprintWsq(FingerPosition? position, byte[] wsqData, Size size)
        {
            // Same guard and dispatch as SetFingerprint, but passes already WSQ-encoded bytes with
            // their size to the collection for the current type.
            if (_efts.IsReadOnly)
                return;

            switch (RecordType)
            {
                case RecordType.FingerprintsType4:
                    _efts.Fingerprints04.SetFingerprintWsq(position, wsqData, size);
                    break;
                case RecordType.FingerprintsType7:
                    _efts.Fingerprints07.SetFingerprintWsq(position, wsqData, size);
                    break;
                case RecordType.FingerprintsType14:
                    _efts.Fingerprints14.SetFingerprintWsq(position, wsqData, size);
                    break;
            }
        }

        /// <summary>
        /// Get the segments associated with the fingerprint record
        /// </summary>
        public FingerprintSegment[] GetFingerprintSegments(FingerPosition? position)
        {
            // Segments exist only for Type 14. Other types get a shared empty array rather than
            // null, so callers can loop over the result without a null check.
            if (RecordType == RecordType.FingerprintsType14)
            {
                return _efts.Fingerprints14.GetFingerprintSegments(position);
            }

            return System.Array.Empty<FingerprintSegment>();
        }

        /// <summary>
        /// Sets the segment quality values
        /// </summary>
        /// <param name="position"></param>
        /// <param name="segments"></param>
        public void SetFingerprintQuality(FingerPosition position, FingerprintSegment[] segments)
        {
            // For any type other than Type 14, quality updates are dropped without error, and so
            // are segment updates below.
            if (RecordType == RecordType.FingerprintsType14)
            {
                _efts.Fingerprints14.SetFingerprintQuality(position, segments);
            }
        }

        /// <summary>
        /// Delete the existing segments and inserts the ones indicated
        /// </summary>
        public void SetFingerprintSegments(FingerPosition position, FingerprintSegment[] segments)
        {
            if (RecordType == RecordType.FingerprintsType14)
            {
                _efts.Fingerprints14.SetFingerprintSegments(position, segments);
            }
        }

        public void SetNonLiveScan(FingerPosition position)
        {
            // used when a user selects a non-live scan image
            switch (RecordType)
            {
                // The impression code is recomputed with false as the second argument, matching
                // the non-live case. The record from GetFingerprintRecord is dereferenced
                // directly, so one must exist at the position. Types other than 4, 7 and 14 have
                // no effect.
                case RecordType.FingerprintsType4:
                    _efts.Fingerprints04.GetFingerprintRecord(position).IMP = ImpressionTypes.DetermineImpressionType(position, false);
                    break;
                case RecordType.FingerprintsType7:
                    _efts.Fingerprints07.GetFingerprintRecord(position).IMP = ImpressionTypes.DetermineImpressionType(position, false);
                    break;
                case RecordType.FingerprintsType14:
                    _efts.Fingerprints14.GetFingerprintRecord(position).IMP = ImpressionTypes.DetermineImpressionType(position, false);
                    break;
            }
        }
        
        public int GetEntryCount(FingerPosition fingerPosition)
        {
            // Counts matching FGP values rather than testing for existence, so duplicates show up:
            // two Type 14 records with the same FGP give 2. Unlike the other dispatchers this also
            // handles RecordType.Palms through Palms15. Cast throws InvalidCastException if a
            // collection yields an item of another type.
            return RecordType switch
            {
                RecordType.FingerprintsType4 => _efts.Fingerprints04.Cast<Type04>().Count(x => x.FGP == fingerPosition),
                RecordType.FingerprintsType7 => _efts.Fingerprints07.Cast<Type07>().Count(x => x.FGP == fingerPosition),
                RecordType.FingerprintsType14 => _efts.Fingerprints14.Cast<Type14>().Count(x => x.FGP == fingerPosition),
                RecordType.Palms => _efts.Palms15.Cast<Type15>().Count(x => x.FGP == fingerPosition),
                _ => 0,
            };
        }

        /// <summary>
        /// Get an array of all the existing finger positions (in record output order)
        /// </summary>
        /// <returns></returns>
        public FingerPosition[] GetFingerPositions()
        {
            // Returns FGP values in the collection's enumeration order with duplicates kept, and
            // an empty array rather than null for unsupported types.
            return RecordType switch
            {
                RecordType.FingerprintsType4 => _efts.Fingerprints04.Cast<Type04>().Select(x => x.FGP).ToArray(),
                RecordType.FingerprintsType7 => _efts.Fingerprints07.Cast<Type07>().Select(x => x.FGP).ToArray(),
                RecordType.FingerprintsType14 => _efts.Fingerprints14.Cast<Type14>().Select(x => x.FGP).ToArray(),
                RecordType.Palms => _efts.Palms15.Cast<Type15>().Select(x => x.FGP).ToArray(),
                _ => System.Array.Empty<FingerPosition>(),
            };
        }
    }
}
