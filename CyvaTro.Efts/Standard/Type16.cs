/*
 * Represents a user-defined image record with no position field, so its order is always 0.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Standard;

public class Type16 : RecordTextImage
{
    public override RecordType RecordType => RecordType.UserDefined;

    public override int Order => 0;
}
