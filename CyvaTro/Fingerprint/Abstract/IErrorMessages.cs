/*
 * Contract for turning an integer code or exception into message text, and for saying whether a
 * retry applies. Diagnostics lines are available by code.
 */
using System;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IErrorMessages
    {
        string GetError(int error);
        string GetError(Exception e);
        string[] GetDiagnostics(int errorCode);
        bool IsRetryable(int error);
        bool IsRetryable(Exception e);
    }
}
