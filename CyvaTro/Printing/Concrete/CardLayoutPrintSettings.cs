/*
 * Serializable set of print options for one card layout. CardPrintSettings keeps a list of these
 * in LayoutSettings and declares properties with the same names and defaults, except for
 * FrontLayout.
 */
using CyvaTro.Printing.Enums;

namespace CyvaTro.Printing.Concrete;

[Serializable]
public class CardLayoutPrintSettings
{

    /// <summary>
    /// The string properties have no initializer, so they start as null.
    /// </summary>
    public string FrontLayout { get; set; }

    public string BackLayout { get; set; }

    public string DefaultPrinter { get; set; }

    public string DefaultTray { get; set; }

    public string DefaultPaperSize { get; set; }

    public bool PrintBackground { get; set; } = false;

    public EmployerPrintOptions EmployerPrintOption { get; set; }

    public int PrintOffsetX { get; set; } = 0;

    public int PrintOffsetY { get; set; } = 0;

    public double MarginLeft { get; set; } = 0.0;

    public double MarginTop { get; set; } = 0.0;

    public double MarginRight { get; set; } = 0.0;

    public double MarginBottom { get; set; } = 0.0;

    /// <summary>
    /// Every Print* content flag except PrintBackground starts true, while offsets, margins and
    /// SlapRotation start at zero.
    /// </summary>
    public bool PrintDemographics { get; set; } = true;

    public bool PrintDate { get; set; } = true;

    public bool PrintSubjectSignature { get; set; } = true;

    public bool PrintOfficialSignature { get; set; } = true;

    public bool PrintName { get; set; } = true;

    public bool PrintReason { get; set; } = true;

    public int SlapRotation { get; set; } = 0;

}
