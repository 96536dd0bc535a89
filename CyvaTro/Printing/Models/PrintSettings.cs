/*
 * Printing geometry for a model: four margins, an optional buffer and an optional default
 * background size, with a ToString that lists every value.
 */
using System.Text;
using System.Windows;

namespace CyvaTro.Printing.Models
{
    [Serializable]
    public class PrintSettings
    {
        public double MarginLeft { get; set; }

        public double MarginTop { get; set; }

        public double MarginRight { get; set; }

        public double MarginBottom { get; set; }

        public double? Buffer { get; set; }

        public Size? DefaultBackgroundSize { get; set; }

        public override string ToString()
        {
            var builder = new StringBuilder();
            // Reflection picks up every public property, one line each, so a new property is
            // listed without changing this method. A null value prints as nothing after the colon.
            foreach (var item in this.GetType().GetProperties())
            {
                builder.AppendLine($"{item.Name}: {item.GetValue(this)}");
            }

            return builder.ToString();
        }
    }
}
