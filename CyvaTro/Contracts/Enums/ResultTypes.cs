/*
 * Lists the result kinds that IResult.Type reports; FingerprintResult is the only one.
 */
namespace CyvaTro.Contracts.Enums;

public enum ResultTypes
{
    FingerprintResult
}
