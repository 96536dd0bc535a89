/*
 * Converts WPF BitmapSources into Emgu CV Mats, gray Images and gray Bitmaps. ToMat copies the
 * source pixels straight into a newly allocated Mat, with four channels for BGRA or PBGRA sources
 * and three for BGR24. Any other pixel format throws. The gray helpers build on ToMat.
 */
using System;
using System.Windows.Media.Imaging;

using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using System.Drawing;
using System.Windows;
using System.Windows.Media;

namespace CyvaTro.Printing.CardPrinting.Extensions
{
  // Reference:
  // https://stackoverflow.com/questions/27803927/how-to-convert-imagesourceformat-pbgra32-to-matformat-bgra-8u-mat
  // https://stackoverflow.com/questions/14561504/convert-bitmapsource-to-iimage
  public static class BitmapSourceConvert
  {
    public static Mat ToMat(BitmapSource source)
    {
      if (source.Format == PixelFormats.Bgra32 || source.Format == PixelFormats.Pbgra32)
      {
        var mat = new Mat();
        mat.Create(source.PixelHeight, source.PixelWidth, DepthType.Cv8U, 4);
        // Int32Rect.Empty copies the whole image; the buffer size is Step times Rows and the
        // stride is Step, so rows land on the Mat's own row layout.
        source.CopyPixels(Int32Rect.Empty, mat.DataPointer, mat.Step * mat.Rows, mat.Step);
        return mat;
      }
      if (source.Format == PixelFormats.Bgr24)
      {
        var mat = new Mat();
        mat.Create(source.PixelHeight, source.PixelWidth, DepthType.Cv8U, 3);
        source.CopyPixels(Int32Rect.Empty, mat.DataPointer, mat.Step * mat.Rows, mat.Step);
        return mat;
      }

      // Formats such as Gray8 or Indexed8 reach this throw.
      throw new InvalidOperationException(
        $"Convertion from BitmapSource of format {source.Format} is not supported.");
    }

    public static Image<Gray, byte> ToGrayImage(this BitmapSource source)
    {
      var mat = ToMat(source);
      return mat.ToImage<Gray, byte>(true);
    }

    public static Bitmap ToGrayBitmap(BitmapSource source)
    {
      var mat = ToMat(source);
      // Converts in place, writing the gray result back into the same Mat before it becomes a
      // Bitmap.
      CvInvoke.CvtColor(mat, mat, ColorConversion.Bgr2Gray);
      return mat.ToBitmap();
    }
  }
}
