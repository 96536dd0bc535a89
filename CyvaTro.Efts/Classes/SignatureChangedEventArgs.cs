/*
 * Event payload naming which SignatureType changed; the value is set once in the constructor and
 * cannot be changed afterwards.
 */
namespace CyvaTro.Efts.Classes
{
    using System;
// Signature changed event args
    using CyvaTro.Efts.Enums;

    public class SignatureChangedEventArgs : EventArgs
    {
        #region Constructor

        public SignatureChangedEventArgs(SignatureType signatureType)
        {
            SignatureType = signatureType;
        }

        #endregion

        #region Properties

        public SignatureType SignatureType { get; }

        #endregion
    }
}
