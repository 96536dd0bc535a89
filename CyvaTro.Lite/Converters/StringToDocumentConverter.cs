/*
 * Renders a markdown string into a WPF FlowDocument. Markdig.Wpf converts the text to XAML using
 * the pipeline from App.BuildPipeline, and XamlReader parses that XAML back into objects.
 * Non-string input gives null, and a parse result that isn't a FlowDocument is replaced by an
 * empty FlowDocument.
 */
using Markdig.Wpf;
using System;
using System.Globalization;
using System.Xaml;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using System.IO;
using System.Text;

namespace CyvaTro.Lite.Converters
{
    public sealed class StringToDocumentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not string content)
            {
                return null;
            }

            var xaml = Markdown.ToXaml(content, App.BuildPipeline());
            using var ms = new MemoryStream(Encoding.UTF8.GetBytes(xaml));
            using var reader = new XamlXmlReader(ms);
            return System.Windows.Markup.XamlReader.Load(reader) is FlowDocument doc ? doc : new FlowDocument();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;
    }
}
