/*
 * Reads and writes the subject and official signatures of an EftsFile. A read looks in the Type 8
 * signature records first, and only then falls back to the SubjectSig or OfficialSig field, whose
 * text is passed through EftsFile.SignatureDecryption. GetBitmap takes those bytes and picks a
 * converter from the compression and size stored on the Type 8 record. Both Set overloads write a
 * Type 8 record and then raise Changed, while Remove raises no event.
 */
using System;
using System.Drawing;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Standard;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Efts.Extension
{
    public class Signatures
    {
        private readonly EftsFile _efts;

        internal Signatures(EftsFile efts)
        {
            _efts = efts;
        }

        /// <summary>
        /// signature changed event which returns the signature type
        /// </summary>

        protected virtual void OnChanged(SignatureType signatureType)
        {
            // Skipped when no handler is subscribed; only the signature type is passed to
            // handlers.
            Changed?.Invoke(this, new SignatureChangedEventArgs(signatureType));
        }

        /// <summary>
        /// signature changed event
        /// </summary>
        public event EventHandler<SignatureChangedEventArgs> Changed;

        /// <summary>
        /// Indexing access to the existing signatures
        /// </summary>
        /// <param name="signatureType"></param>
        /// <returns></returns>
        public byte[] this[SignatureType signatureType]
        {
            get
            {
                // A Type 8 record wins even when the matching field also holds data. Any signature
                // type that has a Type 8 record returns here, before the switch below can throw.
                var type08 = _efts.Signatures08.Get(signatureType);
                if (type08 != null)
                    return type08;

                switch (signatureType)
                {
                    case SignatureType.Subject:
                        var subjectSigData = _efts["SubjectSig"]?.Value;
                        // A missing field or an empty value yields null instead of attempting
                        // decryption.
                        if (String.IsNullOrEmpty(subjectSigData))
                            return null;
                        
                        return EftsFile.SignatureDecryption.Decrypt(subjectSigData);

                    case SignatureType.Official:
                        var officialSigData = _efts["OfficialSig"]?.Value;
                        if (String.IsNullOrEmpty(officialSigData))
                            return null;

                        return EftsFile.SignatureDecryption.Decrypt(officialSigData);

                    default:
                        // Reached only for signature types other than Subject and Official that
                        // have no Type 8 record.
                        throw new ArgumentOutOfRangeException(nameof(signatureType));
                }
            }
        }

        /// <summary>
        /// Remove the indicated signature
        /// </summary>
        /// <param name="signatureType"></param>
        public void Remove(SignatureType signatureType)
        {
            // Removes only the Type 8 record. A SubjectSig or OfficialSig field is left in place,
            // so the indexer can still return data after Remove.
            _efts.Signatures08.Remove(signatureType);
        }

        /// <summary>
        /// Set the indicated signature
        /// </summary>
        /// <param name="signatureType"></param>
        /// <param name="signatureCompression"></param>
        /// <param name="signatureData"></param>
        /// <param name="size"></param>
        public void Set(SignatureType signatureType, SignatureCompression signatureCompression, byte[] signatureData, Size? size = null)
        {
            _efts.Signatures08.Set(signatureType, signatureCompression, signatureData, size);
            // Raised after the record is written, so a handler that reads the indexer gets the new
            // Type 8 data.
            OnChanged(signatureType);
        }

        /// <summary>
        /// Set the indicated signature
        /// </summary>
        /// <param name="signatureType"></param>
        /// <param name="signatureCompression"></param>
        /// <param name="bitmap"></param>
        public void Set(SignatureType signatureType, SignatureCompression signatureCompression, Bitmap bitmap)
        {
            _efts.Signatures08.Set(signatureType, signatureCompression, bitmap);
            OnChanged(signatureType);
        }

        /// <summary>
        /// Convert the indexed signature to a bitmap.
        /// </summary>
        /// <param name="signatureType"></param>
        /// <returns></returns>
        public Bitmap GetBitmap(SignatureType signatureType)
        {
            // Goes through the indexer, so the bytes may come from a Type 8 record or from a
            // decrypted field.
            var raw = this[signatureType];
            if (raw == null)
                return null;

            // Field-sourced data has no Type 8 record, so compression falls back to VectorData and
            // the size to Size.Empty.
            var compression = GetSignatureCompression(signatureType);
            var imageSize = GetImageSize(signatureType);

            // Any other compression value gives null rather than an exception.
            return compression switch
            {
                SignatureCompression.VectorData => EftsFile.SignatureConverter.ConvertFromVectorToBmp(raw, 0.5f, 10),
                SignatureCompression.FaxCompressed => EftsFile.SignatureConverter.ConvertFromFaxToBmp(raw),
                SignatureCompression.Uncompressed => EftsFile.SignatureConverter.ConvertFromRawToBmp(raw, imageSize),
                _ => null,
            };
        }

        private SignatureCompression GetSignatureCompression(SignatureType signatureType)
        {
            var sig = _efts.Signatures08[signatureType];
            // With no Type 8 record, the data came from the field fallback, which is treated as
            // vector data.
            if (sig == null)
                return SignatureCompression.VectorData;

            // Wraps the record to read its typed SRT compression field.
            var typedImage = new Type08Signature(sig);
            return typedImage.SRT;
        }

        private Size GetImageSize(SignatureType signatureType)
        {
            var sig = _efts.Signatures08[signatureType];
            if (sig == null)
                return Size.Empty;

            var typedImage = new Type08Signature(sig);
            return typedImage.ImageSize;
        }
    }
}
