/*
 * Lets the user pick a crop of the stored frontal photo under a profile overlay and saves the
 * result. The constructor loads the frontal image for display and subscribes to PhotoCropMessage,
 * showing any error in a message box. The page supplies the overlay and photo rectangles in shared
 * layout coordinates, and refreshes the overlay rectangle through UpdatePositions just before
 * cropping.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Extensions;
using CyvaTro.Messages;
using CyvaTro.Photograph.Face.Abstract;
using CyvaTro.Photograph.Extensions;
using CyvaTro.Photograph.Face.Messages;
using CyvaTro.Photograph.Models;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Photograph.Face.ViewModels;

[Export(typeof(PhotoCropViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class PhotoCropViewModel : ViewModelBase
{
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly CameraSettings _cameraSettings;
    private readonly ICropPhoto _cropPhoto;
    private readonly IMessageBox _messageBox;
    private readonly ICommand _goBackCommand;

    private System.Windows.Controls.Image _targetImage;
    private BitmapSource _photograph;

    /// <summary>
    /// This constructor is intended for design-time usage only, do not use in real code
    /// </summary>
    public PhotoCropViewModel()
    {
    }

    [ImportingConstructor]
    public PhotoCropViewModel(IEftsFileInfo eftsFileInfo, IMessageBox messageBox, CameraSettings cameraSettings,
        [Import("Go Back")] ICommand goBackCommand, ICropPhoto cropPhoto)
    {
        _eftsFileInfo = eftsFileInfo;
        _messageBox = messageBox;
        _cameraSettings = cameraSettings;
        _goBackCommand = goBackCommand;
        _cropPhoto = cropPhoto;

        Photograph = _eftsFileInfo.EftsFile.Photographs.GetFrontalBitmapImage();

        Messenger.Register<PhotoCropMessage>(this, (a, r) =>
        {
            try
            {
                HandleCropPhotoMessage();
            }
            catch (Exception e)
            {
                _messageBox.ShowError(e.Message, "Cannot Capture Photograph");
            }
        });
    }

    public string ProfileImage
    {
        get
        {
            // The overlay is chosen by the configured snapshot width of 480, 600 or 768; any other
            // width throws NotSupportedException, which surfaces when TargetImage is assigned.
            switch (_cameraSettings.PhotoSnapshotSize.Width)
            {
                case 480: return "/CyvaTro;component/Resources/ProfileLevel30.png";
                case 600: return "/CyvaTro;component/Resources/ProfilePassport.png";
                case 768: return "/CyvaTro;component/Resources/ProfileLevel40.png";
                default:
                    throw new NotSupportedException();
            }
        }
    }

    public System.Windows.Controls.Image TargetImage
    {
        get => _targetImage;
        set
        {
            _targetImage = value;
            // Assigning the control immediately loads the overlay chosen by ProfileImage as its
            // source.
            _targetImage.Source = new BitmapImage(new Uri(ProfileImage, UriKind.Relative));
        }
    }

    public BitmapSource Photograph
    {
        get => _photograph;
        set
        {
            _photograph = value;
            OnPropertyChanged();
        }
    }

    public System.Drawing.Size TargetSize { get; set; } 
    public Rect TargetRectangle { get; set; }
    public Rect ImageRectangle { get; set; }

    /// <summary>
    /// Raised before each crop so the page can write the current TargetRectangle.
    /// </summary>
    public event EventHandler<EventArgs> UpdatePositions;

    public void HandleCropPhotoMessage()
    {
        // Must come first; otherwise the crop uses whatever TargetRectangle was last set.
        UpdatePositions?.Invoke(this, EventArgs.Empty);

        var resizedImage = GetCroppedBitmap();
        _eftsFileInfo.EftsFile.Photographs.FrontalImage = resizedImage;
        _eftsFileInfo.Save();

        // Sent after saving so listeners reload the new frontal image before navigation returns.
        Messenger.Send(new RefreshPhotoMessage());

        _goBackCommand.Execute(null);
    }

    private Bitmap GetCroppedBitmap()
    {
        var targetRectangle = new RectangleF((float) TargetRectangle.X, (float) TargetRectangle.Y, (float) TargetRectangle.Width, (float) TargetRectangle.Height);
        var imageRectangle = new RectangleF((float) ImageRectangle.X, (float) ImageRectangle.Y, (float) ImageRectangle.Width, (float) ImageRectangle.Height);

        var photograph = _eftsFileInfo.EftsFile.Photographs.FrontalRecord;
        // Maps the overlay rectangle from layout units into photo pixels, using its position
        // within ImageRectangle and the displayed bitmap's pixel size.
        var bitmapRect = targetRectangle.ToImagePixels(imageRectangle, new System.Drawing.Size(Photograph.PixelWidth, Photograph.PixelHeight));
        // The crop is taken from the stored record's DAT data, not from the displayed
        // BitmapSource.
        return _cropPhoto.Crop(photograph.DAT, bitmapRect);
    }
}
