/*
 * Holds the finger positions that still need capturing for one capture profile, and moves a
 * current position through them. When SingleFinger is set, Initialize puts only that position in
 * the list. Otherwise it loads the profile's positions and drops any that already have a
 * fingerprint or an annotation in the EFTS file, so CaptureProfile, IsTwoFingerScanner and
 * SingleFinger must be set before calling it. MoveFirst, MoveNext and MovePrev then step
 * FingerPosition in list order, and each real change raises FingerPositionChanged.
 */
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.CaptureProfiles;
using CyvaTro.Fingerprint.Messages;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace CyvaTro.Fingerprint.Services
{
	[Export(typeof(ICaptureIterator))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class CaptureIterator : BindingList<FingerPosition>, ICaptureIterator
	{
		private FingerPosition _fingerPosition;

		public event EventHandler<FingerPositionEventArgs>? FingerPositionChanged;

		[Import]
		private ICaptureProfileFactory CaptureProfileFactory { get; set; }

		[Import]
		private IEftsFileInfo EftsFileInfo { get; set; }

		public CaptureProfile CaptureProfile { get; set; }

		public ImpressionType ImpressionType { get; set; }

		public FingerPosition? SingleFinger { get; set; }

		public bool IsTwoFingerScanner { get; set; }

		public void Initialize()
		{
			// Clearing first lets a second call rebuild the list instead of appending to it.
			Clear();
			FingerPosition? singleFinger = SingleFinger;
			if (!singleFinger.HasValue)
			{
				foreach (FingerPosition fingerPosition in CaptureProfileFactory.Create(CaptureProfile, IsTwoFingerScanner).FingerPositions)
				{
					base.Add(fingerPosition);
				}
				// Matches are collected first and removed afterwards, because removing from the
				// list while enumerating it makes the enumerator throw.
				List<FingerPosition> captured = new List<FingerPosition>();
				foreach (FingerPosition item in this)
				{
					if (EftsFileInfo.EftsFile.Fingerprints.Exists(item))
					{
						captured.Add(item);
					}
				}
				foreach (FingerPosition item in captured)
				{
					base.Remove(item);
				}
				List<FingerPosition> annotated = new List<FingerPosition>();
				foreach (FingerPosition item2 in this)
				{
					if (EftsFileInfo.EftsFile.Annotations.Exists(item2))
					{
						annotated.Add(item2);
					}
				}
				{
					foreach (FingerPosition item3 in annotated)
					{
						base.Remove(item3);
					}
					return;
				}
			}
			singleFinger = SingleFinger;
			base.Add(singleFinger.Value);
		}

		public bool MoveFirst()
		{
			FingerPosition fingerPosition = this.FirstOrDefault();
			if (fingerPosition == FingerPosition.Unknown)
			{
				return false;
			}
			FingerPosition = fingerPosition;
			return true;
		}

		public bool MoveNext()
		{
			// When the current position is not in the list, IndexOf gives -1 and the first entry
			// is taken. With [A, B, C] and current B this yields C, and with current C nothing
			// qualifies, so the method returns false.
			FingerPosition fingerPosition = this.FirstOrDefault((FingerPosition fp) => IndexOf(fp) > IndexOf(FingerPosition));
			if (fingerPosition == FingerPosition.Unknown)
			{
				return false;
			}
			FingerPosition = fingerPosition;
			return true;
		}

		public bool MovePrev()
		{
			// With [A, B, C] and current B this yields A. A current position missing from the list
			// (index -1) matches nothing, so the method returns false.
			FingerPosition fingerPosition = this.LastOrDefault((FingerPosition fp) => IndexOf(fp) < IndexOf(FingerPosition));
			if (fingerPosition == FingerPosition.Unknown)
			{
				return false;
			}
			FingerPosition = fingerPosition;
			return true;
		}

		public bool CanMovePrev()
		{
			// True only when a position is set, the list is non-empty and the current position is
			// not the first entry.
			if (FingerPosition != 0 && this.Any() && !(FingerPosition == this.First()))
			{
				return true;
			}
			return false;
		}

		public FingerPosition FingerPosition
		{
			get
			{
				return _fingerPosition;
			}
			set
			{
				// Assigning the same value again raises no event.
				if (_fingerPosition != value)
				{
					_fingerPosition = value;
					OnFingerPositionChanged(new FingerPositionEventArgs(value));
				}
			}
		}

		protected virtual void OnFingerPositionChanged(FingerPositionEventArgs e)
		{
			this.FingerPositionChanged?.Invoke(this, e);
		}

		public void Dispose()
		{
			WeakReferenceMessenger.Default.Unregister<FingerprintMoveNextMessage>(this);
			WeakReferenceMessenger.Default.Unregister<FingerprintMovePrevMessage>(this);
		}

		/// <summary>
		/// True when the list is empty, for example after Initialize found every profile position
		/// already captured or annotated.
		/// </summary>
		public bool AreAllFingersCaptured => !this.Any();

		public bool AreAllFingersAnnotated
		{
			get
			{
				// Built from the profile on each read rather than from the list, so captured
				// fingers count too. It is true when every profile position has an annotation, and
				// also for a profile with no positions.
				ICaptureProfile captureProfile = CaptureProfileFactory.Create(CaptureProfile, IsTwoFingerScanner);


				List<FingerPosition> remaining = new List<FingerPosition>();
				foreach (FingerPosition item in captureProfile.FingerPositions)
				{
					remaining.Add(item);
				}
				List<FingerPosition> annotated = new List<FingerPosition>();
				foreach (FingerPosition item in remaining)
				{
					if (EftsFileInfo.EftsFile.Annotations.Exists(item))
					{
						annotated.Add(item);
					}
				}
				foreach (FingerPosition item2 in annotated)
				{
					remaining.Remove(item2);
				}
				return remaining.Count == 0;
			}
		}
	}
}
