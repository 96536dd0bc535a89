/*
 * View model for the location QR popup. Initialize encodes the appointment start address for this
 * station as a QR drawing, and QRCodeSource has no value until it runs. CloseCommand closes the
 * dialog through the popup's CloseAction.
 */
using System.ComponentModel.Composition;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract.DataAccess;
using QRCoder.Xaml;
using QRCoder;
using System.Windows.Input;

namespace CyvaTro.PreEnrollment.ViewModels;

[Export(typeof(LocationQRViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class LocationQRViewModel : ObservableObject
{
    [ImportingConstructor]
    public LocationQRViewModel(AdministrationSettings administrationSettings, IWebsiteInfoDataAccess websiteInfo)
    {
        _administrationSettings = administrationSettings;
        _websiteInfo = websiteInfo;
    }

    public string Title => "Start Pre-Enrollment";
    public void Initialize()
    {
        // The Appointment base address, then /Appointment/Start?stationId= and the location: base
        // B and location L give B/Appointment/Start?stationId=L.
        var fetchUrl = _websiteInfo.Appointment + "/Appointment/Start?stationId=" + _administrationSettings.Location;

        using var qrGenerator = new QRCodeGenerator();
        using QRCodeData qrCodeData = qrGenerator.CreateQrCode(fetchUrl, QRCodeGenerator.ECCLevel.Q);
        using var qrCode = new XamlQRCode(qrCodeData);
        // 20 is the pixel count per QR module. The generator, code data and renderer are disposed
        // when Initialize returns, while the DrawingImage is kept.
        QRCodeSource = qrCode.GetGraphic(20);
    }

    private readonly AdministrationSettings _administrationSettings;
    private readonly IWebsiteInfoDataAccess _websiteInfo;

    private DrawingImage _qrCodeSource;
    private ICommand _closeCommand;

    public DrawingImage QRCodeSource
    {
        get => _qrCodeSource;
        set => SetProperty(ref _qrCodeSource, value);
    }

    /// <summary>
    /// Created once on first read and reused after that.
    /// </summary>
    public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() => CloseAction.Invoke()));
    public Action CloseAction { get; set; }
}
