/*
 * Holds the tuning values for BlackWhitePrintService.Dither: OutputDPI/InputDPI sets the resize
 * scale, Gamma is inverted before correction, Black and White give the palette output range, and
 * HighFrequencyStrength weights the added detail; ToString reports only Black and White.
 */
using System;
using System.Text;
using CyvaTro.ImageProcessing.Extensions;
using CyvaTro.ImageProcessing.Models;

namespace CyvaTro.ImageProcessing.Models;

[Serializable]
public class DitheringSettings
{
    public double Sharpen { get; set; } = 1.0;
    public double Gamma { get; set; } = 1.4;

    public int Black { get; set; } = 125;
    public int White { get; set; } = 255;

    public float InputDPI { get; set; } = 500;
    public float OutputDPI { get; set; } = 1200;
    
    public double HighFrequencyStrength { get; set; } = 0.06;

    public override string ToString()
    {
        StringBuilder sb = new ();

        sb.AppendLine($"Black: {Black}");
        sb.AppendLine($"White: {White}");

        return sb.ToString();
    }
}
