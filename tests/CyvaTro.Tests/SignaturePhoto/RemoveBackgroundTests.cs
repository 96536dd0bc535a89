/*
 * Checks the background-removal command end to end. It is composed through MEF from its internal
 * type with the current file, the service settings and a recording message box. It is enabled only
 * while a key is set and the file holds a frontal face photo. After a failing request it shows one
 * error and leaves the photo unchanged.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Input;
using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using CyvaTro.Photograph.Face.Models;
using CyvaTro.Tests.Backend;
using CyvaTro.Tests.UI;
using Xunit;

namespace CyvaTro.Tests.SignaturePhoto;

[Collection(nameof(BackendHarness))]
public class RemoveBackgroundTests(BackendHarness backend)
{
    [Fact]
    public async Task RemoveBackground_RunsOnlyWithServiceKeyAndFrontalPhoto_AndShowsTheServicesError()
    {
        var efts = new EftsFile();
        var settings = new RemoveBackgroundSettings { Url = backend.Address, ApiKey = "" };
        var messages = new TestMessageBox();
        // Only the command's own type is in the catalog; the batch below meets its imports.
        using var container = new CompositionContainer(new TypeCatalog(typeof(RemoveBackgroundSettings).Assembly.GetType("CyvaTro.Photograph.Face.Commands.PhotoRemoveBackground", true)));
        var batch = new CompositionBatch();
        batch.AddExportedValue(Fake<IEftsFileInfo>.Create(("EftsFile", efts)).Object);
        batch.AddExportedValue(settings);
        batch.AddExportedValue<IMessageBox>(messages);
        container.Compose(batch);
        var command = container.GetExportedValue<ICommand>("Photo Remove Background");

        settings.ApiKey = "key";
        Assert.False(command.CanExecute(null));
        byte[] notAJpeg = [1, 2, 3];
        new Type10Photograph(efts.Photographs.AddRecord()) { IMT = FaceImageType.Face, DAT = notAJpeg };
        Assert.True(command.CanExecute(null));
        settings.ApiKey = "";
        Assert.False(command.CanExecute(null));

        settings.ApiKey = "key";
        command.Execute(null);
        // The command finishes in the background, so the test polls up to 100 times at 50 ms,
        // about five seconds, until an error appears.
        for (int i = 0; i < 100 && messages.Errors.Count == 0; i++) await Task.Delay(50);

        Assert.Equal("Failed to read image", Assert.Single(messages.Errors));
        Assert.Equal(notAJpeg, efts.Photographs.FrontalRecord.DAT);
    }
}
