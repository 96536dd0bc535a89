/*
 * Code-behind for the crop page that feeds layout geometry to PhotoCropViewModel. On load it hands
 * over the overlay control, places the resizer, records the photo rectangle and listens for
 * UpdatePositions, unsubscribing on unload. Both rectangles are measured relative to MainGrid so
 * the view model can relate one to the other.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Photograph.Face.ViewModels;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.Photograph.Face.Views;

/// <summary>
/// Interaction logic for PhotoCropPage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Photo Crop")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class PhotoCropPage
{
    public PhotoCropPage()
    {
        InitializeComponent();
    }

    [Import]
    public PhotoCropViewModel ViewModel
    {
        get => DataContext as PhotoCropViewModel;
        set => DataContext = value;
    }

    public override string OptionsPage => "Photo Crop";

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.TargetImage = TargetImage;
        ViewModel.UpdatePositions += ViewModel_UpdatePositions;
        UpdateTargetRectangle();
    }

    private void Page_Unloaded(object sender, RoutedEventArgs e)
    {
        // Without this, each later Loaded would add another subscription.
        ViewModel.UpdatePositions -= ViewModel_UpdatePositions;
    }

    private void ViewModel_UpdatePositions(object sender, EventArgs e)
    {
        // Read at crop time, so the rectangle reflects the overlay's current layout position and
        // size.
        var position = TargetImage.TransformToAncestor(MainGrid).Transform(new Point(0, 0));
        ViewModel.TargetRectangle = new Rect(position.X, position.Y, TargetImage.ActualWidth, TargetImage.ActualHeight);
    }

    private void UpdateTargetRectangle()
    {
        // With a 1000x800 grid the resizer sits at (200,160) and is 600x480, leaving 20% margins
        // on each side.
        Canvas.SetLeft(Resizer, MainGrid.ActualWidth * 0.20);
        Canvas.SetTop(Resizer, MainGrid.ActualHeight * 0.2);
        Resizer.Width = MainGrid.ActualWidth * 0.6;
        Resizer.Height = MainGrid.ActualHeight * 0.6;

        var position = Frontal.TransformToAncestor(MainGrid).Transform(new Point(0, 0));
        ViewModel.ImageRectangle = new Rect(position.X, position.Y, Frontal.ActualWidth, Frontal.ActualHeight);
        ViewModel.TargetSize = new System.Drawing.Size((int) TargetImage.Source.Width, (int) TargetImage.Source.Height);
    }


    public override void Dispose()
    {
        ViewModel.Cleanup();
        base.Dispose();
    }
}
