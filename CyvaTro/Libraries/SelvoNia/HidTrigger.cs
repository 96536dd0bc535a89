using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides functionality for a HID trigger for LiveScan.
    /// </summary>
    public class HidTrigger
    {
        #region Constructors

        internal HidTrigger(IntPtr handle, int productId, int vendorId)
        {
            Handle = handle;
            ProductId = productId;
            VendorId = vendorId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The handle can be replaced from inside the library. Connected always uses the current
        /// value.
        /// </summary>
        internal IntPtr Handle { get; set; }

        /// <summary>
        /// Gets a value indicating whether the trigger is connected.
        /// </summary>
        /// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
        public bool Connected
        {
            // Connected queries the native layer on every read, with no caching. The three library
            // failures below become false rather than throwing. Any other exception still
            // propagates.
            get
            {
                try
                {
                    return LiveScanExternals.HidTriggerConnected(Handle);
                }
                catch (NotInitializedException)
                {
                    return false;
                }
                catch (OutOfMemoryException)
                {
                    return false;
                }
                catch (LibraryErrorException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the product ID of the trigger.
        /// </summary>
        /// <value>The product id.</value>
        public int ProductId { get; }

        /// <summary>
        /// Gets the vendor id of the trigger.
        /// </summary>
        /// <value>The vendor id.</value>
        public int VendorId { get; }
        #endregion
    }
}
