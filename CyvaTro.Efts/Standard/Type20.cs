/*
 * Represents a source-representation image record with no ordering field, so its order is always
 * 0.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Standard;

public class Type20 : RecordTextImage
{
    public override RecordType RecordType => RecordType.SourceRepresentation;

    public override int Order => 0;
}
