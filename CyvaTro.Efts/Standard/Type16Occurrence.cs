/*
 * Manages user-defined image records by list index. AddImage encodes a Bitmap as JPEG, adds a
 * record stamped with today's date and the transaction's ORI, and fills in the size, resolution,
 * JPEG compression, 24 bits per pixel and the "Document" label. Getters wrap the record at an
 * index in Type16UserDefined and return null past the end.
 */
using System.Drawing;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Efts.Standard;

public class Type16Occurrence : Occurrence<Type16>
{
    /// <summary>
    /// Only the upper bound is checked, so a negative index goes straight to the base indexer.
    /// </summary>
    public Type16? this[int position] => position < this.Count ? base[position] as Type16 : null;

    public Type16 AddImage(Bitmap bitmap)
    {
        var bitmapData = Bitmaps.GetJpegByteArray(bitmap);
        return AddImage(bitmapData);
    }

    public Type16 AddImage(byte[] bitmapData)
    {
        var record = this.AddRecord();
        // The image is decoded only to read its size and resolution. The resolution is truncated
        // to short, so 96.5 dpi becomes 96.
        var bitmap = Bitmaps.GetImage(bitmapData);

        var document = new Type16UserDefined(record);
        document.HLL = (short)bitmap.Width;
        document.VLL = (short)bitmap.Height;
        document.SLC = ScaleUnits.PixelsPerInch;
        document.THPS = (short)bitmap.HorizontalResolution;
        document.TVPS = (short)bitmap.VerticalResolution;
        document.CGA = ImageCompression.JpegB;
        document.BPX = 24;
        document.DAT = bitmapData;
        document.UDI = "Document";

        return record;
    }

    public override Type16 AddRecord()
    {
        var record = base.AddRecord();
        var document = new Type16UserDefined(record);
        document.Date = DateTime.Today;
        document.SRC = this.EftsFile.Transaction.ORI;

        return record;
    }

    /// <summary>
    /// An index past the end does nothing.
    /// </summary>
    public void Remove(int position)
    {
        if (this[position] is Type16 record)
        {
            this.Remove(record);
        }
    }

    public byte[]? GetBitmapData(int position)
    {
        return this.GetDocumentRecord(position)?.BitmapData;
    }

    public Type16UserDefined? GetDocumentRecord(int position)
    {
        var record = this[position];
        return record == null ? null : new Type16UserDefined(record);
    }

    public Bitmap? GetBitmap(int position)
    {
        var record = this[position];
        return record == null ? null : new Type16UserDefined(record).Bitmap;
    }
}
