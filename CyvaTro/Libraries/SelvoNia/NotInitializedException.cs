using System;
using System.Runtime.Serialization;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Represents the error that occurs when calling a method on LiveScan without initializing the LiveScan first.
    /// </summary>
    [Serializable]
    public class NotInitializedException : LiveScanException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="NotInitializedException"/> class.
        /// </summary>
        public NotInitializedException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotInitializedException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public NotInitializedException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotInitializedException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) it no inner exception is specifed.</param>
        public NotInitializedException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotInitializedException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected NotInitializedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        #endregion
    }
}
