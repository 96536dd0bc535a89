/*
 * Represents an iris image record with no ordering field, so its order is always 0.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Standard;

public class Type17 : RecordTextImage
{
    public override RecordType RecordType => RecordType.Irises;

    public override int Order => 0;
}
