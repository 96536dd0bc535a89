/*
 * Turns the frontal photograph bytes of a Type10Occurrence into a frozen WPF BitmapImage.
 */
namespace CyvaTro.Extensions
{
  using System.IO;
  using System.Windows.Media.Imaging;
  using CyvaTro.Efts.Standard;

  public static class PhotographImages
  {
    /// <summary>The frontal photograph (FrontalRecord.DAT) as a BitmapImage, or null if there is none.</summary>
    public static BitmapImage GetFrontalBitmapImage(this Type10Occurrence photographs)
    {
      byte[] dat = photographs?.FrontalRecord?.DAT;
      if (dat == null || dat.Length == 0)
        return null;

      using MemoryStream stream = new(dat);
      BitmapImage image = new();
      image.BeginInit();
      // OnLoad decodes the whole stream during EndInit, so the image stays valid after the using
      // block disposes the stream, and Freeze lets other threads use it.
      image.CacheOption = BitmapCacheOption.OnLoad;
      image.StreamSource = stream;
      image.EndInit();
      image.Freeze();
      return image;
    }
  }
}
