using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Libraries.IntegratedBiometrics.Sdk;

namespace CyvaTro.Libraries.IntegratedBiometrics.Services;

/// <summary>
/// IBScanUltimate status codes: 0 success, negative errors, positive warnings (the image was still taken).
/// </summary>
public class ErrorMessages : IErrorMessages
{
    public string? GetError(int error) => error == 0 ? null : IntegratedBiometricsSdk.GetErrorString(error);

    public string? GetError(Exception e) => e.Message;

    /// <summary>
    /// Only warnings yield diagnostics; errors and success give an empty array.
    /// </summary>
    public string[] GetDiagnostics(int errorCode) => errorCode > 0 ? [IntegratedBiometricsSdk.GetErrorString(errorCode)] : [];

    /// <summary>
    /// Only warnings count as retryable. Errors never do, and neither does any exception.
    /// </summary>
    public bool IsRetryable(int error) => error > 0;

    public bool IsRetryable(Exception e) => false;
}
