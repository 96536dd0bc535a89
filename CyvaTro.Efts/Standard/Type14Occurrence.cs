/*
 * Manages Type-14 fingerprint records keyed by finger position. Records are found by FGP through
 * the indexer, and each writer wraps a record in Type14Fingerprint to set typed fields.
 * SetFingerprint converts raw pixels to WSQ and passes them to SetFingerprintWsq, which reuses the
 * record for that position or adds one. AddRecord stamps today's date and the transaction's ORI.
 * The segment and quality helpers translate between FingerprintSegment arrays and the record's SEG
 * and IQM fields. Getters return null when no record holds the position.
 */
using System.Drawing;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Efts.Standard;

public class Type14Occurrence : Occurrence<Type14>
{
    /// <summary>
    /// A null position gives null. Otherwise the first record whose FGP matches is returned, so any
    /// later duplicates stay hidden.
    /// </summary>
    public Type14? this[FingerPosition? position]
    {
        get
        {
            if (!position.HasValue)
            {
                return null;
            }

            return this.FirstOrDefault(x => ((Type14)x).FGP == position) as Type14;
        }
    }

    public void SetFingerprint(FingerPosition? position, byte[] rawData, Size size)
    {
        var wsqData = EftsFile.WsqConverter.ConvertFromRawToWsq(rawData, size, 500, 8, false);
        this.SetFingerprintWsq(position, wsqData, size);
    }

    public void SetFingerprintWsq(FingerPosition? position, byte[]? wsqData, Size size)
    {
        if (!position.HasValue)
        {
            return;
        }

        if (wsqData == null)
        {
            // Null WSQ data deletes the record at that position instead of storing an empty image.
            this.Remove(position);
            return;
        }

        // An existing record at this position is updated in place, so this path never creates a
        // second record for the same position.
        Type14Fingerprint record = new Type14Fingerprint(this[position] ?? this.AddRecord());
        // Now replaces the date-only value that AddRecord sets, including on records that were
        // just added.
        record.Date = DateTime.Now;
        record.IMP = ImpressionTypes.DetermineImpressionType(position.Value, isLiveScan: true);
        record.FGP = position.Value;
        record.THPS = 500;
        record.TVPS = 500;
        record.SLC = ScaleUnits.PixelsPerInch;
        // The casts to short wrap for sizes above 32767 unless the build enables overflow
        // checking.
        record.HLL = (short)size.Width;
        record.VLL = (short)size.Height;
        record.CGA = ImageCompression.Wsq20;
        record.BPX = 8;
        record.DAT = wsqData;
    }

    /// <summary>
    /// Unlike SetFingerprintWsq, this always adds a record. A record already at this position is
    /// kept, and the indexer keeps returning whichever one comes first. The date stays at
    /// AddRecord's DateTime.Today.
    /// </summary>
    public Type14 ImportWsqImage(FingerPosition position, byte[] wsqData, int width, int height)
    {
        var record = this.AddRecord();
        var fingerPrint = new Type14Fingerprint(record);
        fingerPrint.IMP = ImpressionTypes.DetermineImpressionType(position, isLiveScan: true);
        fingerPrint.CGA = ImageCompression.Wsq20;
        fingerPrint.BPX = 8;
        fingerPrint.FGP = position;
        fingerPrint.HLL = (short)width;
        fingerPrint.VLL = (short)height;
        fingerPrint.SLC = ScaleUnits.PixelsPerInch;
        fingerPrint.THPS = 500;
        fingerPrint.TVPS = 500;
        fingerPrint.DAT = wsqData;

        return record;
    }

    /// <summary>
    /// The base class adds the record, and its date and source are then set. This requires
    /// EftsFile.Transaction to be present.
    /// </summary>
    public override Type14 AddRecord()
    {
        var record = base.AddRecord();
        var fingerPrint = new Type14Fingerprint(record);
        fingerPrint.Date = DateTime.Today;
        fingerPrint.SRC = this.EftsFile.Transaction.ORI;

        return record;
    }

    /// <summary>
    /// Only the first record at the position is removed, and a missing position does nothing.
    /// </summary>
    public void Remove(FingerPosition? position)
    {
        if (this[position] is Type14 record)
        {
            this.Remove(record);
        }
    }

    /// <summary>
    /// Rewrites the source agency on every record, for example after the transaction's ORI changes.
    /// </summary>
    internal void UpdateAgency(string ori)
    {
        foreach (var record in this)
        {
            Type14Fingerprint fingerprint = new Type14Fingerprint(record as Type14);
            fingerprint.SRC = ori;
        }
    }

    /// <summary>
    /// Returns an empty array for a null position, a missing record or an empty SEG. Each segment's
    /// quality is looked up in IQM by position and is null when it has no entry there.
    /// </summary>
    internal FingerprintSegment[] GetFingerprintSegments(FingerPosition? position)
    {
        if (!position.HasValue)
        {
            return [];
        }

        var record = this[position];
        if (record == null)
        {
            return [];
        }

        var fingerprint = new Type14Fingerprint(record);
        var segments = fingerprint.SEG;
        var qualities = fingerprint.IQM;
        if (segments == null || segments.Length == 0)
        {
            return [];
        }

        return segments.Select(t => new FingerprintSegment
        {
            Position = t.Position,
            Rectangle = t.Rectangle,
            Quality = qualities.FirstOrDefault(x => x.Position == t.Position)?.Quality
        }).ToArray();
    }

    /// <summary>
    /// Segments with an Unknown position are dropped and IQM is replaced outright. A null array or
    /// a missing record leaves IQM unchanged, while an empty array clears it.
    /// </summary>
    internal void SetFingerprintQuality(FingerPosition position, FingerprintSegment[]? segments)
    {
        List<FingerprintQuality> qualities = [];

        if (segments == null)
        {
            return;
        }

        foreach (var segment in segments)
        {
            if (segment.Position != FingerPosition.Unknown)
            {
                qualities.Add(new FingerprintQuality
                {
                    Position = segment.Position,
                    Quality = segment.Quality
                });
            }
        }

        var record = this[position];

        if (record == null)
        {
            return;
        }

        var fingerprint = new Type14Fingerprint(record);
        fingerprint.IQM = qualities.ToArray();
    }

    /// <summary>
    /// Follows the same rules as SetFingerprintQuality, but writes the rectangles into SEG.
    /// </summary>
    internal void SetFingerprintSegments(FingerPosition position, FingerprintSegment[]? segments)
    {
        List<FingerprintLocation> locations = [];

        if (segments == null)
        {
            return;
        }

        foreach (var segment in segments)
        {
            if (segment.Position != FingerPosition.Unknown)
            {
                locations.Add(new FingerprintLocation
                {
                    Position = segment.Position,
                    Rectangle = segment.Rectangle,
                });
            }
        }

        var record = this[position];

        if (record == null)
        {
            return;
        }

        var fingerprint = new Type14Fingerprint(record);
        fingerprint.SEG = locations.ToArray();
    }

    public byte[]? GetBitmapData(FingerPosition? position)
    {
        return this.GetFingerprintRecord(position)?.BitmapData;
    }

    public byte[]? GetRawImageData(FingerPosition? position)
    {
        return this.GetFingerprintRecord(position)?.RawImageData;
    }

    public Size? GetImageSize(FingerPosition? position)
    {
        return this.GetFingerprintRecord(position)?.ImageSize;
    }

    /// <summary>
    /// Reports only the horizontal resolution, THPS.
    /// </summary>
    public int? GetImageResolution(FingerPosition? position)
    {
        short? resolution = GetFingerprintRecord(position)?.THPS;

        return !resolution.HasValue ? null : resolution.Value;
    }

    /// <summary>
    /// Each call wraps the record in a new Type14Fingerprint view.
    /// </summary>
    public Type14Fingerprint? GetFingerprintRecord(FingerPosition? position)
    {
        var record = this[position];
        return record == null ? null : new Type14Fingerprint(record);
    }

    public Bitmap? GetBitmap(FingerPosition? position)
    {
        var record = this[position];
        return record == null ? null : new Type14Fingerprint(record).Bitmap;
    }
}
