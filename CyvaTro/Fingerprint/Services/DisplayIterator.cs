/*
 * Cycles a current finger position through the display profile's positions, wrapping around at
 * both ends. Once MEF has set the imports, OnImportsSatisfied fills the list from the profile for
 * the EFTS file's default capture profile. FingerprintMoveNextMessage and
 * FingerprintMovePrevMessage, received through WeakReferenceMessenger.Default, call MoveNext and
 * MovePrev, and Dispose removes those registrations.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.DisplayProfiles;
using CyvaTro.Fingerprint.Messages;
using CommunityToolkit.Mvvm.Messaging;


namespace CyvaTro.Fingerprint.Services
{
    [Export(typeof(IDisplayIterator))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DisplayIterator : BindingList<FingerPosition>, IDisplayIterator, IDisposable, IPartImportsSatisfiedNotification
    {
        public event EventHandler<FingerPositionEventArgs>? FingerPositionChanged;

        [Import]
        private IDisplayProfileFactory DisplayProfileFactory { get; set; }

        [Import]
        private IEftsFileInfo EftsFileInfo { get; set; }

        #region Constructor

        public DisplayIterator()
        {
            // The static handlers receive the instance as recipient, so the lambdas capture
            // nothing and the weak registration does not keep the iterator alive.
            WeakReferenceMessenger.Default.Register<DisplayIterator, FingerprintMoveNextMessage>(this, static (recipient, message) =>
            {
                recipient.MoveNext();
            });

            WeakReferenceMessenger.Default.Register<DisplayIterator, FingerprintMovePrevMessage>(this, static (recipient, message) =>
            {
                recipient.MovePrev();
            });
        }

        public void OnImportsSatisfied()
        {
            // Clearing first makes a repeated call replace the list instead of appending to it.
            IDisplayProfile profile = DisplayProfileFactory.Create(EftsFileInfo.CaptureProfileDefault);
            this.Clear();
            foreach (FingerPosition fingerPosition in profile.FingerPositions)
            {
                base.Add(fingerPosition);
            }
        }

        #endregion

        #region IDisplayIterator Implementation
        public void MoveNext()
        {
            // Steps to the entry after the current one and wraps to the first at the end. A
            // current position not in the list (IndexOf -1) also lands on the first entry. First
            // throws on an empty list.
            FingerPosition fingerPosition = this.FirstOrDefault((FingerPosition fp) => this.IndexOf(fp) > this.IndexOf(FingerPosition));
            if (fingerPosition == FingerPosition.Unknown)
            {
                fingerPosition = this.First();
            }
            FingerPosition = fingerPosition;
        }

        public void MovePrev()
        {
            // With [A, B, C], from B this goes to A and from A it wraps to C. A current position
            // not in the list also lands on the last entry.
            FingerPosition fingerPosition = this.LastOrDefault((FingerPosition fp) => this.IndexOf(fp) < this.IndexOf(FingerPosition));
            if (fingerPosition == FingerPosition.Unknown)
            {
                fingerPosition = this.Last();
            }
            FingerPosition = fingerPosition;
        }


        public FingerPosition FingerPosition
        {
            get { return _fingerPosition; }
            set
            {
                // Only a real change raises FingerPositionChanged.
                if (_fingerPosition != value)
                {
                    _fingerPosition = value;
                    OnFingerPositionChanged(new FingerPositionEventArgs(value));
                }
            }
        }

        protected virtual void OnFingerPositionChanged(FingerPositionEventArgs e)
        {
            FingerPositionChanged?.Invoke(this, e);
        }

        private FingerPosition _fingerPosition;

        #endregion

        #region IDisposable Implementation

        public void Dispose()
        {
            WeakReferenceMessenger.Default.Unregister<FingerprintMoveNextMessage>(this);
            WeakReferenceMessenger.Default.Unregister<FingerprintMovePrevMessage>(this);
        }
        #endregion
    }
}
