/*
 * Gives read access to palm records by position. The indexer returns the first record whose FGP
 * matches, or null for a null position. Each getter wraps the record in a new Type15Palm to read
 * its size, bitmap or raw data, and returns null when no record matches.
 */
using System.Drawing;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Efts.Standard;

public class Type15Occurrence : Occurrence<Type15>
{
    public Type15? this[FingerPosition? position]
    {
        get
        {
            if (!position.HasValue)
            {
                return null;
            }

            return this.FirstOrDefault(x => ((Type15)x).FGP == position) as Type15;
        }
    }

    public Size? GetImageSize(FingerPosition? position)
    {
        return this.GetFingerprintRecord(position)?.ImageSize;
    }

    public int? GetImageResolution(FingerPosition? position)
    {
        short? resolution = GetFingerprintRecord(position)?.THPS;

        // Only the horizontal resolution, THPS, is reported.
        return !resolution.HasValue ? null : resolution.Value;
    }

    public byte[]? GetBitmapData(FingerPosition? position)
    {
        return this.GetFingerprintRecord(position)?.GetBitmapData();
    }

    public Type15Palm? GetFingerprintRecord(FingerPosition? position)
    {
        var record = this[position];
        return record == null ? null : new Type15Palm(record);
    }

    public byte[]? GetRawImageData(FingerPosition? position)
    {
        return this.GetFingerprintRecord(position)?.GetRawData();
    }
}
