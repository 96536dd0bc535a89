/*
 * Mutable set of print settings that the Mitre print dialog hands to the print services. It holds
 * the target printer, copy count, front and back card layouts, test and background flags, save
 * location, slap rotation, the four margins and whether and where to draw settings text.
 */
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Enums;


namespace CyvaTro.Printing.Concrete;
public class PrintingOptions
{
    private int _copies;

    public PrintingOptions()
    {
        // Goes through the clamping setter, so a new instance starts with one copy.
        Copies = 1;
    }

    public string?                         Printer               { get; set; }
    /// <summary>
    /// Clamps the copy count to the range 1 to 255: 0 or a negative value becomes 1, and 300
    /// becomes 255.
    /// </summary>
    public int                             Copies                { get { return _copies; } set { _copies = Math.Min((Byte.MaxValue), Math.Max(1, value)); } }
    public ICardLayout?                    FrontCardLayout       { get; set; }
    public ICardLayout?                    BackCardLayout        { get; set; }
    public bool                            PrintTest             { get; set; }
    public bool                            PrintBackground       { get; set; }
    public bool                            MitreLabels           { get; set; }
    public bool                            PrintBackgroundOnly   { get; set; }
    public string?                         PrintSaveLocation     { get; set; }
    public int                             SlapRotation          { get; set; }
    public double                          MarginLeft            { get; set; }
    public double                          MarginTop             { get; set; }
    public double                          MarginRight           { get; set; }
    public double                          MarginBottom          { get; set; }
    public bool                            DrawSettings          { get; set; }
    /// <summary>
    /// Null means no placement has been chosen.
    /// </summary>
    public DrawSettingsPlacement?          DrawSettingsPlacement { get; set; }
}
