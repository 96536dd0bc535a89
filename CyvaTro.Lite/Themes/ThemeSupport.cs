/*
 * Loads WPF theme resource dictionaries into the application, and reads and writes a custom theme
 * file at the path given by IFileLocations. Initialize swaps the first merged dictionary for the
 * built-in theme and then appends the custom theme if its file exists. Because later merged
 * dictionaries win on duplicate keys, custom resources override built-in ones. SaveCustomTheme
 * writes a dictionary as XAML to that path, and GetCustomTheme reads it back.
 */
using CyvaTro.Abstract;
using CyvaTro.Presentation.Abstract;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Markup;

namespace CyvaTro.Lite.Themes
{
    [Export(typeof(IThemeSupport))]
    class ThemeSupport : IThemeSupport
    {
        private readonly IFileLocations _fileLocations;

        [ImportingConstructor]
        public ThemeSupport(IFileLocations fileLocations)
        {
            _fileLocations = fileLocations;
        }

        public void Initialize()
        {
            // Throws ArgumentOutOfRangeException if the application has no merged dictionary at
            // index 0.
            Application.Current.Resources.MergedDictionaries.RemoveAt(0);
            AddTheme("CyvaTro");
            // Any error while loading the custom theme is swallowed, and the built-in theme stays
            // in effect.
            try
            {
                if (File.Exists(_fileLocations.CustomTheme))
                {
                    AddCustomTheme(_fileLocations.CustomTheme);
                }
            }
            catch
            {
                //No valid custom theme exists
            }
        }

        private static void AddCustomTheme(string theme)
        {
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(theme, UriKind.Absolute)
            });
        }

        private static void AddTheme(string theme)
        {
            // For example, "CyvaTro" becomes the relative URI "Themes/CyvaTro.xaml".
            var source = $"Themes/{theme}.xaml";
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(source, UriKind.Relative)
            });
        }

        public void SaveCustomTheme(ResourceDictionary dictionary)
        {
            if (!Directory.Exists(_fileLocations.ThemeDirectory))
            {
                Directory.CreateDirectory(_fileLocations.ThemeDirectory);
            }

            SerializeToXAML(dictionary, _fileLocations.CustomTheme);
        }

        public static void SerializeToXAML(ResourceDictionary dictionary, string filename)
        {
            var xaml = XamlWriter.Save(dictionary);

            // File.Create overwrites any existing file; the writer is disposed before the stream,
            // which flushes the XAML to disk.
            using var fs = File.Create(filename);
            using var sw = new StreamWriter(fs);

            sw.Write(xaml);
        }

        /// <summary>
        /// Returns null when no file exists, the parsed dictionary when the root is a
        /// ResourceDictionary, and an empty dictionary when parsing fails or the root is another
        /// type.
        /// </summary>
        public ResourceDictionary GetCustomTheme()
        {
            if (!File.Exists(_fileLocations.CustomTheme))
            {
                return default;
            }

            try
            {
                using var customTheme = File.OpenRead(_fileLocations.CustomTheme);
                if (XamlReader.Load(customTheme) is ResourceDictionary dictionary)
                {
                    return dictionary;
                }
            }
            catch
            {
                // No valid custom theme exists
            }

            return new();
        }
    }
}
