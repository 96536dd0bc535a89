/*
 * Converts the library's image and compression enums into the text codes written to EFTS fields,
 * and lists the values of any enum type.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace CyvaTro.Efts.Enums
{
    public static class EnumExtensions
    {
        /// <summary>
        /// FaceImageType and PhotoColorSpace codes are the member name upper-cased, so renaming a
        /// member changes the output; ToUpper without a culture argument uses the current culture.
        /// </summary>
        public static string ToEftsString(this FaceImageType value)
        {
            return value.ToString().ToUpper();
        }

        public static string ToEftsString(this PhotoColorSpace value)
        {
            return value.ToString().ToUpper();
        }

        public static string ToEftsString(this PhotoCompression value)
        {
            // Compression codes are mapped explicitly, so names and codes can differ; a value
            // outside the listed members, such as a cast integer, throws
            // InvalidEnumArgumentException.
            return value switch
            {
                PhotoCompression.None => "NONE",
                PhotoCompression.Lossless => "JPEGL",
                PhotoCompression.Baseless => "JPEGB",
                _ => throw new InvalidEnumArgumentException(nameof(value)),
            };
        }
        
        public static string ToEftsString(this ImageCompression value)
        {
            return value switch
            {
                ImageCompression.None => "NONE",
                ImageCompression.Wsq20 => "WSQ20",
                ImageCompression.JpegB => "JPEGB",
                ImageCompression.JpegL => "JPEGL",
                ImageCompression.Jp2 => "JP2",
                ImageCompression.Jp2L => "JP2L",
                ImageCompression.Png => "PNG",
                _ => throw new InvalidEnumArgumentException(nameof(value)),
            };
        }

        /// <summary>
        /// Returns an array of the values in the Enum
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T[] GetValues<T>() where T : Enum
        {
            // Enum.GetValues returns the values sorted by their underlying numeric value, not in
            // declaration order.
            return Enum.GetValues(typeof(T)).Cast<T>().ToArray();
        }
    }
}
