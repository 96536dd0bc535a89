/*
 * Checks the signature page's view model against a new EftsFile and new Fake<T> proxies for each
 * test. Pad signatures are stored in the file, and the official's also becomes the current user's.
 * An enrollment-closing message completes both pads. The departmental-order section appears only
 * for that appointment type.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using CyvaTro.Messages;
using CyvaTro.Models;
using CyvaTro.Signature.Abstract;
using CyvaTro.Signature.ViewModel;
using CyvaTro.Tests.UI;
using Xunit;

namespace CyvaTro.Tests.SignaturePhoto;

public class SignatureViewModelTests
{
    private readonly EftsFile _efts = new();
    private readonly (ICurrentUser Object, Fake<ICurrentUser> Fake) _user = Fake<ICurrentUser>.Create();
    private readonly (IPreEnrollDataStore Object, Fake<IPreEnrollDataStore> Fake) _store = Fake<IPreEnrollDataStore>.Create();

    /// <summary>
    /// The two null arguments are not reached by the paths these tests take.
    /// </summary>
    private SignatureViewModel Create() =>
        new(Fake<IEftsFileInfo>.Create(("EftsFile", _efts)).Object, null, _user.Object, new AdministrationSettings(), null, _store.Object);

    [Fact]
    public void PadSignatures_GoIntoType8AsVectorData_AndOnlyTheOfficialsBecomesTheUsersSignature()
    {
        var viewModel = Create();
        // Each array is one point followed by 255, the stroke-end marker of vector signature data.
        byte[] official = [0, 20, 1, 4, 255], subject = [0, 40, 1, 24, 255];

        viewModel.Official = official;
        viewModel.Subject = subject;

        Assert.Equal(official, viewModel.Official);
        Assert.Equal(subject, _efts.Signatures[SignatureType.Subject]);
        Assert.Equal(SignatureCompression.VectorData, new Type08Signature(_efts.Signatures08[SignatureType.Official]).SRT);
        // Setting Subject after Official still leaves the user's signature as the official's.
        Assert.Equal(official, _user.Object.Signature);
    }

    [Fact]
    public void ClosingTheEnrollment_CompletesTheSignatureOnBothPads()
    {
        var viewModel = Create();
        var (officialPad, official) = Fake<ISignatureProvider>.Create();
        var (subjectPad, subject) = Fake<ISignatureProvider>.Create();
        viewModel.OfficialSignatureControl = officialPad;
        viewModel.SubjectSignatureControl = subjectPad;

        WeakReferenceMessenger.Default.Send(new EnrollmentClosingMessage());

        Assert.Equal(1, official.Calls["CompleteSignature"]);
        Assert.Equal(1, subject.Calls["CompleteSignature"]);
        // WeakReferenceMessenger holds recipients weakly, so the view model is kept alive until
        // after the send, keeping its registration.
        GC.KeepAlive(viewModel);
    }

    [Fact]
    public void EnteringThePage_ShowsTheDepartmentalOrderOnlyForThatAppointmentType()
    {
        var viewModel = Create();
        viewModel.OnPageEnter();
        Assert.False(viewModel.ShowDO);

        // GetUninitializedObject skips the constructor, so only AppointmentTypeId is set. The
        // store proxy returns the object because its setter put it into Values.
        var appointment = (SchedulingPreEnrollment)RuntimeHelpers.GetUninitializedObject(typeof(SchedulingPreEnrollment));
        appointment.AppointmentTypeId = "DepartmentalOrder";
        _store.Object.PreEnrollData = appointment;
        viewModel.OnPageEnter();
        Assert.True(viewModel.ShowDO);
    }
}
