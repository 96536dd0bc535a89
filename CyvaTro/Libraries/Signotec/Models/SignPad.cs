using System;

namespace CyvaTro.Libraries.Signotec.Models;

/// <summary>
/// Represents a signotec pad.
/// </summary>
public class SignPad
{
    /// <summary>
    /// Instantiate a new <see cref="SignPad"/>.
    /// </summary>
    public SignPad(signotec.STPadLibNet.STPadLibControl stPad, int index)
    {
        _stPad = stPad;
        // The cast depends on the member order of ConnectionTypeEnum: library value 0 becomes HID,
        // 1 becomes WinUSB, and so on.
        ConnectionType = (ConnectionTypeEnum)_stPad.DeviceGetConnectionType(index);

        // Only the pad type is kept. This variable exists because a ref argument must be assigned
        // first.
        string tmp = null!;
        _stPad.DeviceGetInfo(ref tmp, ref _padType, index);
    }

    /// <summary>
    /// Gets the connection type.
    /// </summary>
    public ConnectionTypeEnum ConnectionType { get; }
    private readonly signotec.STPadLibNet.STPadLibControl _stPad;

    /// <summary>
    /// An ID outside PadModel's switch makes PadModel throw, and FastConnection too unless the
    /// connection is WinUSB.
    /// </summary>
    private readonly int _padType;

    /// <summary>
    /// Gets whether the <see cref="SignPad"/> has a fast connection.
    /// </summary>
    public bool FastConnection => ConnectionType == ConnectionTypeEnum.WinUSB || PadModel == PadModelEnum.Sigma;

    /// <summary>
    /// Gets the pad model.
    /// </summary>
    public PadModelEnum PadModel => _padType switch
    {
        1 or 2 => PadModelEnum.Sigma,
        11 or 12 => PadModelEnum.Omega,
        15 or 16 => PadModelEnum.Gamma,
        21 or 22 or 23 => PadModelEnum.Delta,
        31 or 32 or 33 => PadModelEnum.Alpha,
        _ => throw new NotSupportedException($"Pad with type ID {_padType} is not supported.")
    };

    public enum ConnectionTypeEnum
    {
        HID,
        WinUSB,
        Serial,
        Ethernet,
    }

    public enum PadModelEnum
    {
        Sigma,
        Omega,
        Gamma,
        Delta,
        Alpha,
    }
}
