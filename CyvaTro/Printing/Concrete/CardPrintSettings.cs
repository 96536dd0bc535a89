/*
 * Application-wide card printing settings, exported through MEF as one shared instance per
 * container, so every importer gets the same object and sees the same edits. The class derives
 * from SettingsBase<CardPrintSettings> and overrides FileName with "CardPrint". Per-layout options
 * sit in LayoutSettings as CardLayoutPrintSettings entries.
 */
using System.ComponentModel.Composition;
using CyvaTro.Models;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Models;
using CyvaTro.ImageProcessing.Models;

namespace CyvaTro.Printing.Concrete;

[Serializable]
[Export(typeof(CardPrintSettings))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class CardPrintSettings : SettingsBase<CardPrintSettings>
{
    public string DefaultPrinter { get; set; }

    public string DefaultTray { get; set; }

    public string DefaultPaperSize { get; set; }

    public bool PrintBackground { get; set; } = false;

    public bool TestPrint { get; set; } = false;

    public EmployerPrintOptions EmployerPrintOption { get; set; }

    public int PrintOffsetX { get; set; } = 0;

    public int PrintOffsetY { get; set; } = 0;

    public double MarginLeft { get; set; } = 0.0;

    public double MarginTop { get; set; } = 0.0;

    public double MarginRight { get; set; } = 0.0;

    public double MarginBottom { get; set; } = 0.0;

    public bool PrintDemographics { get; set; } = true;

    public bool PrintDate { get; set; } = true;

    public bool PrintSubjectSignature { get; set; } = true;

    public bool PrintOfficialSignature { get; set; } = true;

    public bool PrintName { get; set; } = true;

    public bool PrintReason { get; set; } = true;

    public int SlapRotation { get; set; } = 0;

    /// <summary>
    /// FrontLayout is the only string property with a default, "FD258". BackLayout and the printer,
    /// tray and paper-size strings start null.
    /// </summary>
    public string FrontLayout { get; set; } = "FD258";

    public string BackLayout { get; set; }

    /// <summary>
    /// The nested settings objects and LayoutSettings start as fresh instances, so they stay
    /// non-null until a caller assigns null.
    /// </summary>
    public DitheringSettings DitheringSettings { get; set; } = new DitheringSettings();

    public PrintSettings PrintSettings { get; set; } = new PrintSettings();

    public int PrinterDpi { get; set; } = 600;

    public int PrinterDpiInput { get; set; } = 500;

    public List<CardLayoutPrintSettings> LayoutSettings { get; set; } = new List<CardLayoutPrintSettings>();

    protected override string FileName => "CardPrint";
}
