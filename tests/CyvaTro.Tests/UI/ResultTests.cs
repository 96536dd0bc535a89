/*
 * Checks that ResultViewModel looks up results by transaction control number through the real
 * EnrollmentDataAccess. A paged enrollment search is posted with the number, then the submissions
 * of the found enrollment are fetched and only the matching submission is shown. An unknown number
 * warns once and stops before the submissions call.
 */
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Contracts.Models.Channeling;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Contracts;
using CyvaTro.Presentation.DataAccess.Channeling;
using CyvaTro.UI.ViewModel;
using Flurl.Http.Testing;
using Xunit;

namespace CyvaTro.Tests.UI;

public class ResultTests
{
    private const string Channeling = "http://127.0.0.1:5300";

    /// <summary>
    /// Also returns the message box proxy, so tests can count warnings through its Calls.
    /// </summary>
    private static (ResultViewModel Vm, Fake<IMessageBox> Box) Create()
    {
        var (box, boxFake) = Fake<IMessageBox>.Create();
        var user = Fake<ICurrentUser>.Create(("TokenResponse", new TokenResponse { AuthToken = "tok" })).Object;
        var website = Fake<IWebsiteInfoDataAccess>.Create(("ChannelingApi", Channeling)).Object;
        var access = new EnrollmentDataAccess(user, Fake<IEventWriter>.Create().Object, website, box);
        return (new ResultViewModel(box, Fake<IBusyViewModel>.Create().Object, access), boxFake);
    }

    [Fact]
    public async Task Results_AreLookedUpByTcn_ThroughTheChannelingApi()
    {
        using var http = new HttpTest();
        var id = Guid.NewGuid();
        // Responses are used in order: the first answers the page search, and the second the
        // submissions call, where OTHER is skipped in favour of T123.
        http.RespondWithJson(new EnrollmentPaginationDetails { Entities = [new EnrollmentResult { EnrollmentId = id, ReferenceId = "R1" }] })
            .RespondWithJson(new[] { new SubmissionResponse { TCN = "OTHER", TOT = "MAP" }, new SubmissionResponse { TCN = "T123", TOT = "FAUF", ORI = "CA0000000" } });
        var (vm, _) = Create();

        await vm.InitializeAsync("T123");

        // FAUF is shown with Response appended, and the reference comes from the enrollment rather
        // than the submission.
        Assert.Equal(("FAUF Response", "R1"), (vm.TOT, vm.ReferenceId));
        Assert.Contains(vm.Collection, r => r.Key == "Transaction Control Number" && r.Value == "T123");
        Assert.Contains(vm.Collection, r => r.Key == "Originating Agency" && r.Value == "CA0000000");
        http.ShouldHaveCalled($"{Channeling}/api/v1/enrollment/page").WithRequestBody("*T123*").WithOAuthBearerToken("tok");
        http.ShouldHaveCalled($"{Channeling}/api/v1/enrollment/{id}/submissions");
    }

    [Fact]
    public async Task UnknownTcn_WarnsAndShowsNothing()
    {
        using var http = new HttpTest();
        http.RespondWithJson(new EnrollmentPaginationDetails { Entities = [] });
        var (vm, box) = Create();

        await vm.InitializeAsync("T999");

        Assert.Empty(vm.Collection);
        // GetValueOrDefault yields 0 when ShowWarning was not called, so this checks for exactly
        // one warning.
        Assert.Equal(1, box.Calls.GetValueOrDefault("ShowWarning"));
        http.ShouldNotHaveCalled($"{Channeling}/api/v1/enrollment/*/submissions");
    }
}
