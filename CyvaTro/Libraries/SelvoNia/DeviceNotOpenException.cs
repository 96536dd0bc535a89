using System;
using System.Runtime.Serialization;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Represents the exception for when the device is not open and the operation requires a live device.
    /// </summary>
    [Serializable]
    public class DeviceNotOpenException : LiveScanException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNotOpenException"/> class.
        /// </summary>
        public DeviceNotOpenException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNotOpenException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public DeviceNotOpenException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNotOpenException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) it no inner exception is specifed.</param>
        public DeviceNotOpenException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNotOpenException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected DeviceNotOpenException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        #endregion
    }
}
