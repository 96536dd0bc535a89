/*
 * Walks a technician's login against the test backend. A technician is seeded, a sign-in code is
 * requested by phone, the code is read from the backend's stub code list, and it is then used to
 * log in and register a signature.
 */
using System.Text.Json;
using CyvaTro.Contracts.Models.Technician;
using CyvaTro.Efts.Enums;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.Stores;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Tests.Backend;
using Flurl;
using Flurl.Http;
using Xunit;

namespace CyvaTro.Tests.Kiosk;

[Collection(nameof(BackendHarness))]
public class TechnicianLoginTests(BackendHarness backend)
{
    [Fact]
    public async Task SeededTechnician_LogsInWithACode_AndTheSignatureRegisteredWithItIsKept_AnUnknownPhoneIsRefused()
    {
        using var container = backend.Compose(false, "CyvaTro.Presentation.DataAccess.WebsiteInfoDataAccess");
        var store = new AppStore();
        var api = new ApiService { WebsiteInfo = container.GetExportedValue<IWebsiteInfoDataAccess>(), AppStore = store };
        await backend.Seed("technicians", "jane", new { phone = "555-123-4567", email = "jane@example.com" });

        // A phone number that matches no seeded technician gets false.
        Assert.False(await api.RequestCode("555-987-6543"));
        Assert.True(await api.RequestCode("555-123-4567"));
        var codes = await backend.Address.AppendPathSegments("stub", "codes").GetJsonAsync<Dictionary<string, JsonElement>>();
        // The stub lists each issued code as a key, along with the user it was issued to.
        var code = codes.Single(x => x.Value.GetProperty("user").GetString() == "jane").Key;

        var user = await api.LoginUser(code);
        // The token goes into the store that the ApiService shares, so the signature calls that
        // follow carry it.
        store.TechnicianBearerToken = user.Token;
        Assert.False(user.HasSignature);
        Assert.True(await api.RegisterSignature(code, new SignatureData { Data = [1, 2, 3], Format = SignatureCompression.VectorData }));
        Assert.True(await api.CheckTechnicianHasSignature(code));
    }
}
