using System;
using System.Drawing;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Extension
{
    /// <summary>
    /// Provides top level access to the captured palms
    /// </summary>
    public class Palms : IPalms
    {
        private readonly EftsFile _efts;

        internal Palms(EftsFile efts)
        {
            _efts = efts;
        }

        /// <summary>
        /// This value is stored only. No lookup in this class reads it.
        /// </summary>
        public RecordType RecordType { get; set; }

        public bool IsUncaptured(FingerPosition fingerPosition)
        {
            // A position counts as uncaptured only when it has neither a palm record nor an
            // annotation.
            return !Exists(fingerPosition) && !_efts.Annotations.Exists(fingerPosition);
        }

        /// <summary>
        /// Gets the count of palms
        /// </summary>
        public int Count
        {
            get
            {
                // Only Type 15 records are counted, never fingerprints.
                return _efts.Palms15.Count;
            }
        }

        /// <summary>
        /// Reports whether the indicated position has a palm
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool Exists(FingerPosition position)
        {
            return GetRecord(position) != null;
        }

        /// <summary>
        /// Remove all existing palms
        /// </summary>
        public void Clear()
        {
            _efts.Palms15.Clear();
        }

        private IRecord GetRecord(FingerPosition position)
        {
           // Returns null when no palm record exists at the position.
           return _efts.Palms15[position];
        }

        /// <summary>
        /// palm changed event which returns the finger position if possible
        /// </summary>
        protected virtual void OnChanged(FingerPosition? position)
        {
            if (!position.HasValue)
                return;

            Changed?.Invoke(this, new FingerPositionEventArgs(position.Value));
        }

        public event EventHandler<FingerPositionEventArgs> Changed;

        public void Delete(FingerPosition position)
        {
            OnChanged(position);
        }

        public void DeleteAll()
        {
            foreach (FingerPosition pos in Enum.GetValues(typeof(FingerPosition)))
            {
                Delete(pos);
            }
        }

        /// <summary>
        /// Always Type15Palms, whatever records the file holds.
        /// </summary>
        public CaptureProfile CaptureProfile => CaptureProfile.Type15Palms;

        /// <summary>
        /// Get the raw data as an int byte array to go to the UI
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public byte[] GetBitmapData(FingerPosition? position)
        {
            return _efts.Palms15.GetBitmapData(position);
        }

        public Size? GetImageSize(FingerPosition? position)
        {
            return _efts.Palms15.GetImageSize(position);
        }

        public int? GetImageResolution(FingerPosition? position)
        {
            return _efts.Palms15.GetImageResolution(position);
        }

        /// <summary>
        /// Gets the raw bytes from the bitmapdata array used as a compare convert to/from EFTS without losing data
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public byte[] GetRawImageData(FingerPosition? position)
        {
            return _efts.Palms15.GetRawImageData(position);
        }
    }
}
