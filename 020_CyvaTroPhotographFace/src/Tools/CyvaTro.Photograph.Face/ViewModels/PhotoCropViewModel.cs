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
            switch (_cameraSettings.PhotoSnapshotSize.Width)
            {
                case 480: return "/CyvaTro.Photograph.Face;component/Resources/ProfileLevel30.png";
                case 600: return "/CyvaTro.Photograph.Face;component/Resources/ProfilePassport.png";
                case 768: return "/CyvaTro.Photograph.Face;component/Resources/ProfileLevel40.png";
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

    public event EventHandler<EventArgs> UpdatePositions;

    public void HandleCropPhotoMessage()
    {
        UpdatePositions?.Invoke(this, EventArgs.Empty);

        var resizedImage = GetCroppedBitmap();
        _eftsFileInfo.EftsFile.Photographs.FrontalImage = resizedImage;
        _eftsFileInfo.Save();

        Messenger.Send(new RefreshPhotoMessage());

        _goBackCommand.Execute(null);
    }

    private Bitmap GetCroppedBitmap()
    {
        var rayio = ImageRectangle.Width / Photograph.PixelWidth;

        var clipRect = TargetRectangle;
        clipRect.X = clipRect.X / rayio;
        clipRect.Y = clipRect.Y / rayio;
        clipRect.Width = clipRect.Width / rayio;
        clipRect.Height = clipRect.Height / rayio;

        clipRect.X = clipRect.X - ImageRectangle.X / rayio;
        clipRect.Y = clipRect.Y - ImageRectangle.Y / rayio;

        if (clipRect.X < 0f)
        {
            clipRect.Width += clipRect.X;
            clipRect.X = 0f;
        }

        if (clipRect.Y < 0f)
        {
            clipRect.Height += clipRect.Y;
            clipRect.Y = 0f;
        }

        if (clipRect.Right > Photograph.PixelWidth)
        {
            clipRect.Width = Photograph.PixelWidth - clipRect.X;
        }

        if (clipRect.Bottom > Photograph.PixelHeight)
        {
            clipRect.Height = Photograph.PixelHeight - clipRect.Y;
        }

        var photograph = _eftsFileInfo.EftsFile.Photographs[0];
        var bitmapRect = new Rectangle((int) Math.Max(0, clipRect.X), (int) Math.Max(0, clipRect.Y),
            (int) clipRect.Width, (int) clipRect.Height);
        return _cropPhoto.Crop(photograph.DAT, bitmapRect);
    }
}
