/*
 * Defines the contract for a signature capture device: its connection and activity state, control
 * of capture, the captured signature as bytes, and events for completed signing and device
 * removal.
 */
using System;
using System.ComponentModel;

namespace CyvaTro.Signature.Abstract
{
    public interface ISignatureProvider : IDisposable, INotifyPropertyChanged
    {
        event EventHandler SigningCompleted;
        event EventHandler DeviceRemoved;

        bool IsDeviceConnected { get; }
        bool IsDeviceActive { get; }
        bool IsBMPFormat { get; }

        bool StartCapture();
        void StopCapture();
        void ClearCapture();
        byte[] GetSignature();
        void CompleteSignature();
    }
}
