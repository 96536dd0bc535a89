/*
 * Shows a QR code that links to the appointment start page for this station. The code is built
 * once in Initialize from the website info's appointment address and the administration settings'
 * location, and the page's button moves on to the QR scanning page.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using Flurl.Http;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.Services;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract.DataAccess;
using QRCoder;
using QRCoder.Xaml;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(QRDisplayPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class QRDisplayPageViewModel : PageViewModel
    {
        private readonly AdministrationSettings _administrationSettings;
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private DrawingImage _qrCodeSource;
        private ICommand _buttonClickedCommand;

        [ImportingConstructor]
        public QRDisplayPageViewModel(AdministrationSettings administrationSettings, IWebsiteInfoDataAccess websiteInfo)
        {
            _administrationSettings = administrationSettings;
            _websiteInfo = websiteInfo;
        }

        public override void Initialize()
        {
            var url = _websiteInfo.Appointment + "/Appointment/Start?stationId=" + _administrationSettings.Location;
            // Error correction level Q lets a scanner recover roughly a quarter of damaged code
            // data; the generator, data and renderer are disposed once the drawing has been
            // produced.
            using (var qrGenerator = new QRCodeGenerator())
            using (var qrCodeData = qrGenerator.CreateQrCode(url, QRCodeGenerator.ECCLevel.Q))
            using (var qrCode = new XamlQRCode(qrCodeData))
            {
                // 20 is the number of pixels per QR module in the resulting vector drawing.
                QRCodeSource = qrCode.GetGraphic(20);
            }
        }

        public DrawingImage QRCodeSource
        {
            get => _qrCodeSource;
            set => SetProperty(ref _qrCodeSource, value);
        }

        public ICommand ButtonClickedCommand => _buttonClickedCommand ?? (_buttonClickedCommand = new RelayCommand(() =>
        {
            AppNavigationService.Navigate(nameof(QRScanPageViewModel));
        }));
    }
}
