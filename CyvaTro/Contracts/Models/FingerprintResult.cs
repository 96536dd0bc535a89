/*
 * Marks a fingerprint result; its one member reports ResultTypes.FingerprintResult through the
 * IResult interface.
 */
using CyvaTro.Contracts.Abstract;
using CyvaTro.Contracts.Enums;

namespace CyvaTro.Contracts.Models;

public class FingerprintResult : IResult
{
    public ResultTypes Type => ResultTypes.FingerprintResult;
}
