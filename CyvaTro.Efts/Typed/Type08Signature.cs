/*
 * Turns a signature record into a bitmap by choosing the SignatureConverter method that matches
 * the SRT compression code. Any other code yields null.
 */
using System.Drawing;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed;

public class Type08Signature : Type08Base
{
  public Type08Signature(Type08 type08) : base(type08) { }

  public Bitmap? Bitmap =>
    SRT switch
    {
      Enums.SignatureCompression.VectorData => EftsFile.SignatureConverter.ConvertFromVectorToBmp(DAT, 1, 10),
      Enums.SignatureCompression.FaxCompressed => EftsFile.SignatureConverter.ConvertFromFaxToBmp(DAT),
      Enums.SignatureCompression.Uncompressed => EftsFile.SignatureConverter.ConvertFromRawToBmp(DAT, ImageSize),
      _ => null
    };
}
