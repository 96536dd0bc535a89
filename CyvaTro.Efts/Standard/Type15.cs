/*
 * Represents a Type-15 palm record whose position is stored in field 13 as a FingerPosition. It is
 * read as Unknown when it fails to parse, is written as an invariant integer, and sets the
 * record's order.
 */
using System.Globalization;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Standard;

public class Type15 : RecordTextImage
{
    private const int T15_FGP = 13;

    public override RecordType RecordType => RecordType.Palms;

    public FingerPosition FGP
    {
        get
        {
            return Enum.TryParse<FingerPosition>(this[T15_FGP, 0, 0], out var value) ? value : FingerPosition.Unknown;
        }
        set
        {
            this[T15_FGP, 0, 0] = ((int)value).ToString(CultureInfo.InvariantCulture);
        }
    }

    public override int Order => (int)FGP;
}
