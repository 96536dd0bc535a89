/*
 * File formats: Xml is 0 and the default value, and Json is 1.
 */
namespace CyvaTro.Enums;

public enum FileType
{
    Xml,
    Json
}
