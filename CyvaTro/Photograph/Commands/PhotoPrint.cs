/*
 * A MEF-exported "Photo Print" command that prints a 4 by 6 inch page with the record's name and
 * two copies of the frontal photograph. Execute picks a DPI from the chosen printer and stores it
 * in a field, and CreateFixedPage reads that field, so Execute must run first.
 */
using CyvaTro.Abstract;
using CyvaTro.Efts.Typed;
using CyvaTro.Extensions;

using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CyvaTro.Photograph.Commands;

[Export("Photo Print", typeof(ICommand))]
internal class PhotoPrint : ICommand
{
    private readonly IEftsFileInfo _eftsFileInfo;

    /// <summary>
    /// Units per inch for converting inch positions to layout units; it stays 96 until Execute
    /// replaces it.
    /// </summary>
    private double _dpi = 96;

    [ImportingConstructor]
    public PhotoPrint(IEftsFileInfo eftsFileInfo)
    {
        _eftsFileInfo = eftsFileInfo;
    }

    public event EventHandler? CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    public bool CanExecute(object? parameter)
    {
        // If no file is loaded, the lifted comparison of null with 0 is false, so the command is
        // disabled.
        return _eftsFileInfo.EftsFile?.Photographs.Count > 0;
    }

    public void Execute(object? parameter)
    {
        PrintDialog printDialog = new();
        // Only an explicit false stops here; a null result continues to printing.
        if (printDialog.ShowDialog() is false)
            return;

        _dpi = GetDpi(printDialog.PrintQueue.FullName);

        FixedDocument document = new();
        // Four by six inches in layout units, e.g. 384 by 576 at 96 DPI or 368 by 552 at 92.
        document.DocumentPaginator.PageSize = new Size(_dpi * 4, _dpi * 6);

        FixedPage page = CreateFixedPage(document);
        PageContent pageContent = new() { Child = page };
        document.Pages.Add(pageContent);

        printDialog.PrintDocument(document.DocumentPaginator, "Person's Passport Photo");
    }

    private static float GetDpi(string printerName)
    {
        // Queues whose name starts with this prefix get 92; all others get 96.
        if (printerName.StartsWith("Canon SELPHY"))
            return 92;

        return 96;
    }

    public FixedPage CreateFixedPage(FixedDocument document)
    {
        FixedPage fixedPage = new()
        {
            Width = document.DocumentPaginator.PageSize.Width,
            Height = document.DocumentPaginator.PageSize.Height
        };

        // The name is rotated 90 degrees about its top-left corner, so it runs down the page 3.5
        // inches from the left.
        TextBlock textblock = new()
        {
            Text = ((Type02Base)_eftsFileInfo.EftsFile!.Demographic).NAM,
            FontSize = 24,
            FontFamily = new FontFamily("Arial"),
            RenderTransform = new RotateTransform(90, 0, 0),
            TextAlignment = TextAlignment.Center,
        };
        textblock.SetValue(FixedPage.LeftProperty, _dpi * 3.5);
        textblock.SetValue(FixedPage.TopProperty, _dpi * 0.75);
        textblock.SetValue(FixedPage.BottomProperty, _dpi * 6);
        fixedPage.Children.Add(textblock);

        // The same bitmap backs both Image elements below.
        BitmapImage image = _eftsFileInfo.EftsFile.Photographs.GetFrontalBitmapImage()!;
        Image firstImage = new()
        {
            Source = image,
            Width = _dpi * 2,
            Height = _dpi * 2,
            RenderTransform = new RotateTransform(90, _dpi * 1, _dpi * 1),
        };
        firstImage.SetValue(FixedPage.LeftProperty, _dpi * 0.5);
        firstImage.SetValue(FixedPage.TopProperty, _dpi * 0.75);
        fixedPage.Children.Add(firstImage);

        Image secondImage = new()
        {
            Source = image,
            Width = _dpi * 2,
            Height = _dpi * 2,
            RenderTransform = new RotateTransform(90, _dpi * 1, _dpi * 1),
        };
        secondImage.SetValue(FixedPage.LeftProperty, _dpi * 0.5);
        // The first photo ends at 0.75 + 2 = 2.75 inches, so this one leaves a 0.25 inch gap.
        secondImage.SetValue(FixedPage.TopProperty, _dpi * 3);
        fixedPage.Children.Add(secondImage);

        // Forces measure and arrange so the page is laid out before printing.
        fixedPage.UpdateLayout();
        return fixedPage;
    }
}
