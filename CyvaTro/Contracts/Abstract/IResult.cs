using CyvaTro.Contracts.Enums;

namespace CyvaTro.Contracts.Abstract;

/// <summary>
/// Type names the concrete result kind so consumers can branch on it without type checks.
/// </summary>
public interface IResult
{
    /// <value>Derived value of the implementing ResultTypes.</value>
    public ResultTypes Type { get; }
}
