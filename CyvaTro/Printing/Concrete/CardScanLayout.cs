/*
 * Creates a card layout UserControl, lays it out, and walks the direct visual children of its
 * content to record a pixel rectangle for each signature and fingerprint field, keyed by that
 * field's enum value. The scale comes either from a given dpi or from the image width divided by
 * the card width in inches. ScanRect holds the whole card in pixels. Field positions are offset by
 * ScanRect, and the combined fingerprint region must fit inside it. The constructors must
 * therefore set _dpi and ScanRect before fields are read.
 */
using System.Windows;
using System.Windows.Controls; // UserControl and ContentControl

using CyvaTro.Efts.Enums;
using CyvaTro.Extensions;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Controls;

using WPF=System.Windows.Media;


namespace CyvaTro.Printing.Concrete;
public class CardScanLayout
{
    /// <summary>
    /// WPF units are 1/96 inch, so field sizes are divided by this value to get inches.
    /// </summary>
    private const float WpfDefaultDpi = 96f;
    /// <summary>
    /// Holds pixels per inch of the target image and stays 0 when no UserControl is produced.
    /// </summary>
    private readonly double _dpi      = 0;

    public Dictionary<Enum, System.Drawing.Rectangle> RegionOfInterestRect { get; set; } = [];

    public CardScanLayout(Type cardLayoutType, double dpi)
    {
        var layout = GetForm(cardLayoutType);
        // A null type or a type that is not a UserControl leaves RegionOfInterestRect empty and
        // ScanRect at its default.
        if (layout is null) return;

        var cardLayout = (ICardLayout)layout;

        _dpi =       dpi;
        ScanRect = new(0, 0, cardLayout.CardWidth * _dpi, cardLayout.CardHeight * _dpi);

        GetFieldLocations(layout);
    }

    public CardScanLayout(Type cardLayoutType, int imageWidth)
    {
        var layout = GetForm(cardLayoutType);
        if (layout is null) return;

        var cardLayout = (ICardLayout)layout;

        // For example, a 1000-pixel image and an 8-inch card give 125 dpi, so ScanRect is 1000
        // pixels wide.
        _dpi = imageWidth / cardLayout.CardWidth;
        ScanRect = new(0, 0, cardLayout.CardWidth * _dpi, cardLayout.CardHeight * _dpi);

        GetFieldLocations(layout);
    }

    public Rect ScanRect { get; set; }

    static UserControl? GetForm(Type cardLayout)
    {
        if (cardLayout is null) return null;

        if (Activator.CreateInstance(cardLayout) is not UserControl form) return null;

        // Measuring with unbounded size and then arranging lays the control out off-screen, so
        // ActualWidth and child transforms are valid before fields are read.
        form.Measure(new(double.PositiveInfinity, double.PositiveInfinity));
        form.Arrange(new(0, 0, form.DesiredSize.Width, form.DesiredSize.Height));

        return form;
    }

    private void GetFieldLocations(ContentControl form)
    {
        if (form.Content is not DependencyObject visual) return;

        // Only direct children of the content are scanned, so fields nested deeper are not
        // recorded.
        for (int i = 0; i < WPF.VisualTreeHelper.GetChildrenCount(visual); i++)
        {
            var child = WPF.VisualTreeHelper.GetChild(visual, i);

            if (child is SignatureField signature)
            {
                PopulateDictionary(signature, form, signature.SignatureType);
                continue;
            }

            if (child is FingerprintField fingerprint)
            {
                PopulateDictionary(fingerprint, form, fingerprint.FingerPosition);
                continue;
            }
        }
    }

    public T[] GetFieldEnums<T>() where T : Enum
    {
        return RegionOfInterestRect.Keys.Where(x => x is T).Cast<T>().ToArray();
    }

    private System.Drawing.Rectangle GetFieldPosition(Rect rect)
    {
        System.Drawing.Rectangle r = new();
        rect.X = rect.X - ScanRect.X;
        rect.Y = rect.Y - ScanRect.Y;

        // For example, X at 192 units with _dpi 500 becomes 192/96*500 = 1000 pixels.
        r.X      = (int)Math.Round((rect.X / WpfDefaultDpi) *             _dpi);
        r.Y      = (int)Math.Round((rect.Y / WpfDefaultDpi) *             _dpi);
        r.Width  = (int)Math.Round((rect.Width / WpfDefaultDpi) *         _dpi);
        r.Height = (int)Math.Round((rect.Height / WpfDefaultDpi) *        _dpi);

        return r;
    }

    public System.Drawing.Rectangle GetFingerprintSection()
    {
        // Returns Rectangle.Empty when the layout has no fingerprint fields.
        bool rollFingerexists = RegionOfInterestRect.Any(x => x.Key is FingerPosition);
        if (!rollFingerexists) return System.Drawing.Rectangle.Empty;

        // The union of all fingerprint rectangles gives one bounding box that covers every finger
        // field.
        System.Drawing.Rectangle rollFingersRect = RegionOfInterestRect
                                                  .Where(x => x.Key is FingerPosition)
                                                  .Select(x => x.Value)
                                                  .Aggregate(System.Drawing.Rectangle.Union);

        // The box must lie inside ScanRect; otherwise the layout is rejected with an exception.
        if (rollFingersRect.X < 0 || rollFingersRect.Y < 0)
            throw new InvalidOperationException($"X: {rollFingersRect.X} Y: {rollFingersRect.Y} cannot be less then 0 for the layout");
        if (rollFingersRect.X + rollFingersRect.Width > ScanRect.Width)
            throw new InvalidOperationException($"X: {rollFingersRect.X} Width: {rollFingersRect.Width} cannot be greater then the width of the layout {ScanRect.Width}");
        if (rollFingersRect.Y + rollFingersRect.Height > ScanRect.Height)
            throw new InvalidOperationException($"Y: {rollFingersRect.Y} Height: {rollFingersRect.Height} cannot be greater then the height of the layout {ScanRect.Height}");

        return rollFingersRect;
    }

    private void PopulateDictionary(UserControl userControl, ContentControl form, Enum value)
    {
        var roi = GetRegionOfInterest(userControl, form);

        var r = GetFieldPosition(roi);

        // A repeated enum key widens the stored rectangle so it covers both fields.
        if (RegionOfInterestRect.ContainsKey(value))
        {
            var rectangle = RegionOfInterestRect[value];

            r = System.Drawing.Rectangle.Union(r, rectangle);

            RegionOfInterestRect[value] = r.Stride4();
        }
        else
        {
            RegionOfInterestRect.Add(value, r.Stride4());
        }
    }

    private Rect GetRegionOfInterest(UserControl userControl, ContentControl form)
    {
        WPF.Visual  visual = userControl;
        WPF.Visual  parent = form;

        // Gives the field's top-left corner relative to the form, in WPF units.
        Point location = visual.TransformToAncestor(parent).Transform(new(0, 0));
        Size size = new(userControl.ActualWidth, userControl.ActualHeight);

        return new Rect(location, size);
    }

    /// <summary>
    /// Gives the card size in inches, recovered by dividing the pixel ScanRect by _dpi.
    /// </summary>
    public Rect LayoutInches => new(0, 0, ScanRect.Width / _dpi, ScanRect.Height / _dpi);
}
