/*
 * Implements IErrorMessages with fixed answers: exception text passes through unchanged, integer
 * codes yield no message or diagnostics, and no error counts as retryable.
 */
using CyvaTro.Fingerprint.Abstract;
using System;

namespace CyvaTro.Libraries.SelvoNia.Services;

public class ErrorMessages : IErrorMessages
{
    public string GetError(int error)
    {
        // Every code returns null, so callers must handle a missing message.
        return null;
    }

    public string GetError(Exception e)
    {
        return e.Message;
    }

    public string[] GetDiagnostics(int errorCode)
    {
        return [];
    }

    public bool IsRetryable(int error)
    {
        return false;
    }

    public bool IsRetryable(Exception e)
    {
        return false;
    }
}
