/*
 * Represents a Type-14 fingerprint image record whose finger position is stored in field 13. The
 * position is read as Unknown when it fails to parse, is written as an invariant integer, and sets
 * the record's order.
 */
using System.Globalization;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Standard;

public class Type14 : RecordTextImage
{
    private const int T14_FGP = 13;

    public override RecordType RecordType => RecordType.FingerprintsType14;

    public FingerPosition FGP
    {
        get
        {
            return Enum.TryParse<FingerPosition>(this[T14_FGP, 0, 0], out var value) ? value : FingerPosition.Unknown;
        }
        set
        {
            this[T14_FGP, 0, 0] = ((int)value).ToString(CultureInfo.InvariantCulture);
        }
    }

    public override int Order => (int)FGP;
}
