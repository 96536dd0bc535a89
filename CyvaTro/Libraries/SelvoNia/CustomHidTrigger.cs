/*
 * Lets a caller name the product and vendor ids of a HID trigger and relays its native data
 * callbacks to managed DataReceived handlers. The constructor binds DataCallback to
 * HidDataReceived. On each callback, the native argument struct is read, its payload is copied
 * into a new byte array and the event is raised. The State a handler leaves is then written back
 * to the unmanaged memory at args.
 */
using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// CustomHidTrigger is an <see cref="T:CyvaTro.Libraries.SelvoNia.HidTrigger" /> that allows a user-defined device.
    /// </summary>
    public sealed class CustomHidTrigger : HidTrigger
    {
        internal CustomHidTrigger(int productId, int vendorId)
            : base(IntPtr.Zero, productId, vendorId)
        {
            DataCallback = new HidTriggerDataCallback(HidDataReceived);
        }

        internal HidTriggerDataCallback DataCallback
        {
            get;
            set;
        }

        /// <summary>
        /// Occurs when the device receives data.
        /// </summary>
        public event EventHandler<HidTriggerDataReceivedEventArgs> DataReceived;

        private void HidDataReceived(IntPtr args, IntPtr data)
        {
            // Copying the event to a local means a handler removed on another thread after the
            // null check cannot cause a call through null.
            EventHandler<HidTriggerDataReceivedEventArgs> dataReceived = DataReceived;
            if (dataReceived != null)
            {
                NativeHidTriggerDataArgs nativeHidArgs = new NativeHidTriggerDataArgs();

                global::System.Runtime.InteropServices.Marshal.PtrToStructure(args, nativeHidArgs);
                // With a length of zero or less, no event is raised and nothing is written back,
                // so the unmanaged State stays as it was.
                if (nativeHidArgs.Length > 0)
                {
                    // The array is sized exactly to Length, so a Length of 8 copies 8 bytes
                    // starting at Data.
                    byte[] bytes = new byte[nativeHidArgs.Length];
                    global::System.Runtime.InteropServices.Marshal.Copy(nativeHidArgs.Data, bytes, 0, nativeHidArgs.Length);
                    HidTriggerDataReceivedEventArgs eventArgs = new HidTriggerDataReceivedEventArgs(nativeHidArgs.State, bytes);
                    dataReceived(this, eventArgs);
                    nativeHidArgs.State = eventArgs.State;

                    // Copy back the eventArgs state to the unmanaged pointer
                    global::System.Runtime.InteropServices.Marshal.StructureToPtr(nativeHidArgs, args, false);
                }
            }
        }
    }
}
