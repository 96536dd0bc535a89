/*
 * Declares a contract with one event, SigningCancelled, for signature sources.
 */
using System;

namespace CyvaTro.Signature.Abstract
{
    public interface ICancellableSignature
    {
        event EventHandler SigningCancelled;
    }
}
