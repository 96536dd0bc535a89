/*
 * Sends the current frontal photograph to a background-removal web service and replaces the stored
 * image bytes with the JPEG it returns. Settings supply the base URL, API key and background
 * colour. The command stays disabled until both URL and key are set and a frontal record exists.
 * Success saves the file and posts RefreshPhotoMessage, while HTTP failures are reported in a
 * message box.
 */
namespace CyvaTro.Photograph.Face.Commands {
  using System;
  using System.ComponentModel.Composition;
  using System.Linq;
  using System.Net.Http;
  using System.Windows;
  using System.Windows.Input;
  using CommunityToolkit.Mvvm.Input;
  using CommunityToolkit.Mvvm.Messaging;
  using Efts.Standard;
  using Flurl;
  using Flurl.Http;
  using CyvaTro.Abstract;
  using CyvaTro.Photograph.Face.Models;
  using CyvaTro.Messages;

  [Export("Photo Remove Background", typeof(ICommand))]
  internal class PhotoRemoveBackground : ICommand {
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly IMessageBox _messageBox;
    private readonly RemoveBackgroundSettings _removeBackgroundSettings;

    [ImportingConstructor]
    public PhotoRemoveBackground(IEftsFileInfo eftsFileInfo, RemoveBackgroundSettings removeBackgroundSettings, IMessageBox messageBox) {
      _eftsFileInfo = eftsFileInfo;
      _removeBackgroundSettings = removeBackgroundSettings;
      _messageBox = messageBox;
    }

    public bool CanExecute(object parameter) {
      if (string.IsNullOrEmpty(_removeBackgroundSettings.Url) || string.IsNullOrEmpty(_removeBackgroundSettings.ApiKey)) return false;

      return _eftsFileInfo.EftsFile?.Photographs.FrontalRecord != null;
    }

    public async void Execute(object parameter) {
      var frontalRecord = _eftsFileInfo.EftsFile.Photographs.FrontalRecord;
      // Form fields are the raw DAT bytes as image_file named file.jpg, size "auto", bg_color from
      // settings, and format "jpg" so the reply is JPEG bytes.
      var formDataContent = new MultipartFormDataContent {{new ByteArrayContent(frontalRecord.DAT), "image_file", "file.jpg"}, {new StringContent("auto"), "size"},
        {new StringContent(_removeBackgroundSettings.BackgroundColor), "bg_color"}, {new StringContent("jpg"), "format"}};

      try {
        // Posts to Url extended by the path segments v1.0 and removebg, sends the key in the
        // X-Api-Key header, and reads the whole reply as bytes.
        var result = await _removeBackgroundSettings.Url
          .AppendPathSegment("v1.0")
          .AppendPathSegment("removebg")
          .WithHeader("X-Api-Key", _removeBackgroundSettings.ApiKey)
          .PostAsync(formDataContent)
          .ReceiveBytes();

        frontalRecord.DAT = result;
        // ImageSize has to match the new bytes, so the image is decoded once to read its size and
        // disposed straight after.
        using (var image = frontalRecord.Image) frontalRecord.ImageSize = image.Size;
        _eftsFileInfo.Save();

        WeakReferenceMessenger.Default.Send(new RefreshPhotoMessage());
      }
      catch (FlurlHttpException exception) {
        // The error body is parsed as RemoveBackgroundError. The first error title is shown,
        // falling back to the exception message when the body, list or title is missing.
        var removeBackgroundError = await exception.GetResponseJsonAsync<RemoveBackgroundError>();

        _messageBox.ShowError(removeBackgroundError?.Errors?.FirstOrDefault()?.Title ?? exception.Message, "Background Removal");
      }
    }

    public event EventHandler CanExecuteChanged {
      add => CommandManager.RequerySuggested += value;
      remove => CommandManager.RequerySuggested -= value;
    }
  }
}
