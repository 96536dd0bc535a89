/*
 * Drives the fingerprint capture parts through small MEF containers: the capture and display
 * iterators, ProcessFingerprint with a scripted segmentor and optional fake checks, and the
 * annotations view model. Compose joins a catalog of real types with ready-made values exported
 * under their contract types. The file info fake supplies the EFTS file and the capture profile
 * that the parts import. Synthetic curved-stripe images give the sequence check distinct or
 * identical prints to compare. The licence test signs XML files with a throwaway key and
 * certificate and expects each refusal in turn.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.CaptureProfiles;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Fingerprint.Checks.Factories;
using CyvaTro.Fingerprint.Checks.Sequence;
using CyvaTro.Fingerprint.Checks.Sequence.SourceAFIS.Services;
using CyvaTro.Fingerprint.Checks.Services;
using CyvaTro.Fingerprint.DisplayProfiles;
using CyvaTro.Fingerprint.Exceptions;
using CyvaTro.Fingerprint.Properties;
using CyvaTro.Fingerprint.Segmentation.Abstract;
using CyvaTro.Fingerprint.Segmentation.Factories;
using CyvaTro.Fingerprint.Services;
using CyvaTro.Fingerprint.ViewModel;
using CyvaTro.Models;
using CyvaTro.Tests.Backend;
using CyvaTro.Tests.UI;
using Xunit;

namespace CyvaTro.Tests.Fingerprint;

// The iterators, ProcessFingerprint and the licence service composed over MEF exports, as the program joins them.
public class CaptureJobTests
{
    /// <summary>
    /// Looks up a type by full name in the fingerprint assembly; throwOnError makes a wrong name
    /// fail the test at once instead of giving null.
    /// </summary>
    private static Type Internal(string name) => typeof(CaptureProfileFactory).Assembly.GetType(name, throwOnError: true)!;

    /// <summary>
    /// Real parts come from the type catalog, while the file info and each extra value are added in
    /// one batch. MEF compares ExportTypeIdentity metadata for typed imports, so without it an
    /// added value would not satisfy an import of its contract type. Each added value is returned
    /// as the same instance on every request.
    /// </summary>
    private static CompositionContainer Compose(IEftsFileInfo info, Type[] types, params (Type Contract, object Value)[] parts)
    {
        var container = new CompositionContainer(new TypeCatalog(types));
        var batch = new CompositionBatch();
        batch.AddExportedValue(info);
        foreach (var (contract, value) in parts)
        {
            var metadata = new Dictionary<string, object>
            {
                ["ExportTypeIdentity"] = AttributedModelServices.GetTypeIdentity(contract),
                ["IsNullObject"] = false,
            };
            batch.AddExport(new Export(AttributedModelServices.GetContractName(contract), metadata, () => value));
        }
        container.Compose(batch);
        return container;
    }

    /// <summary>
    /// The tuples name members of the fake and the values they give: the EFTS file defaults to a
    /// bare FAUF file, and the profile serves as both the current and the default capture profile.
    /// </summary>
    private static IEftsFileInfo Info(CaptureProfile profile, EftsFile? efts = null) =>
        Fake<IEftsFileInfo>.Create(("EftsFile", efts ?? CyvaTro.Tests.Efts.FauFile.Create()), ("CaptureProfile", (CaptureProfile?)profile), ("CaptureProfileDefault", profile)).Object;

    /// <summary>
    /// The four capture profile types are fetched by name and joined with their factory in one
    /// catalog.
    /// </summary>
    private static Type[] CaptureProfiles => new[] { "FlatAndRolls", "FlatOnly", "FlatOnlyBothThumbs", "SingleFinger" }
        .Select(n => Internal("CyvaTro.Fingerprint.CaptureProfiles." + n)).Append(typeof(CaptureProfileFactory)).ToArray();

    [Fact]
    public void CaptureIterator_WalksTheProfileAndStopsAtItsEnds()
    {
        using var container = Compose(Info(CaptureProfile.Type14Slaps), CaptureProfiles.Append(typeof(CaptureIterator)).ToArray());
        var iterator = container.GetExportedValue<ICaptureIterator>();
        var seen = new List<FingerPosition>();
        // Every change of position is recorded, including the one made by MoveFirst, so the list
        // shows the whole walk.
        iterator.FingerPositionChanged += (_, e) => seen.Add(e.Position);
        iterator.CaptureProfile = CaptureProfile.Type14Slaps;
        iterator.Initialize();

        // Before MoveFirst there is no earlier position, and the first position has none either.
        Assert.False(iterator.CanMovePrev());
        Assert.True(iterator.MoveFirst());
        Assert.False(iterator.CanMovePrev());
        // MoveNext returns false once the last position is reached, which ends the loop on the
        // fourth Type14Slaps position.
        while (iterator.MoveNext()) { }
        Assert.Equal(new[] { FingerPosition.PlainRightFour, FingerPosition.PlainRightThumb, FingerPosition.PlainLeftFour, FingerPosition.PlainLeftThumb }, seen);
        Assert.True(iterator.MovePrev());
        Assert.Equal(FingerPosition.PlainLeftFour, iterator.FingerPosition);
        // Walking the positions captures nothing, so not all fingers count as captured.
        Assert.False(iterator.AreAllFingersCaptured);

        // Setting a single finger and initializing again reduces the sequence to that one
        // position.
        iterator.SingleFinger = FingerPosition.RightRing;
        iterator.Initialize();
        Assert.Equal(new[] { FingerPosition.RightRing }, iterator.ToArray());
    }

    [Fact]
    public void DisplayIterator_WrapsAroundTheDisplayProfile()
    {
        var types = new[] { "FlatAndRolls", "FlatOnly", "FlatOnlyBothThumbs" }
            .Select(n => Internal("CyvaTro.Fingerprint.DisplayProfiles." + n)).Append(typeof(DisplayProfileFactory)).Append(typeof(DisplayIterator)).ToArray();
        using var container = Compose(Info(CaptureProfile.Type14Slaps), types);
        var iterator = container.GetExportedValue<IDisplayIterator>();
        // The order is taken by enumerating the iterator before any move, and the wrap checks
        // compare against it.
        var positions = ((IEnumerable<FingerPosition>)iterator).ToArray();

        // The first MoveNext lands on the first position; MovePrev from there wraps to the last,
        // and MoveNext from the last wraps back to the first.
        iterator.MoveNext();
        Assert.Equal(positions[0], iterator.FingerPosition);
        iterator.MovePrev();
        Assert.Equal(positions[^1], iterator.FingerPosition);
        iterator.MoveNext();
        Assert.Equal(positions[0], iterator.FingerPosition);
    }

    /// <summary>
    /// Draws sine stripes at the given angle and period, centred on 128 with an amplitude of 100,
    /// so every byte lies between 28 and 228; at x = y = 0 the pixel is 128. The 0.002·(x²+y²) term
    /// bends the stripes into curves. Two calls with different angles or periods give patterns that
    /// the sequence check is expected to treat as different fingers.
    /// </summary>
    private static byte[] Ridges(Size size, double angle, double period)
    {
        var pixels = new byte[size.Width * size.Height];
        double c = Math.Cos(angle), s = Math.Sin(angle);
        for (int y = 0; y < size.Height; y++)
            for (int x = 0; x < size.Width; x++)
                pixels[y * size.Width + x] = (byte)(128 + 100 * Math.Sin(2 * Math.PI * (x * c + y * s + 0.002 * (x * x + y * y)) / period));
        return pixels;
    }

    /// <summary>
    /// Composes the real ProcessFingerprint with trimming, the check factories with their null
    /// checks and the SourceAFIS sequence check. Segmentation comes from the delegate, and any
    /// checks passed in are exported beside the null ones. Initialize runs before the service is
    /// returned.
    /// </summary>
    private static IProcessFingerprintService Process(Func<FingerPosition, FingerprintSegment[]> segment, params (Type, object)[] checks)
    {
        var types = new[] { typeof(ProcessFingerprint), typeof(TrimFingerprints), typeof(FingerprintSegmentationFactory),
            typeof(AngleCheckFactory), typeof(AngleCheckNull), typeof(HandCheckFactory), typeof(HandCheckNull),
            typeof(QualityFactory), typeof(QualityNull), typeof(SequenceCheckFactory), typeof(SequenceCheckNull), typeof(SourceAfisSequenceCheck) };
        var container = Compose(Info(CaptureProfile.Type14), types, checks.Append((typeof(ISegmentor), new Segmentor(segment))).Append((typeof(AdministrationSettings), new AdministrationSettings())).ToArray());
        var process = container.GetExportedValue<IProcessFingerprintService>();
        process.Initialize();
        return process;
    }

    /// <summary>
    /// Ignores the annotations and pixels and returns whatever the delegate gives for the position.
    /// </summary>
    private sealed class Segmentor(Func<FingerPosition, FingerprintSegment[]> segment) : ISegmentor
    {
        public FingerprintSegment[] SegmentSlap(Annotations annotations, FingerPosition fingerPosition, byte[] rawData, Size size) => segment(fingerPosition);
    }

    [Fact]
    public void ProcessFingerprint_ReportsMissingDigitsAndPoorSegmentsOfASlap()
    {
        var size = new Size(400, 200);
        // Three segments, 90 pixels wide and 100 apart, cover a four-finger slap; the middle one
        // is rated Poor.
        FingerprintSegment Box(FingerPosition p, int x, NfiqQualityScore q) => new() { Position = p, Rectangle = new Rectangle(x, 20, 90, 160), Quality = q };
        var process = Process(_ => [Box(FingerPosition.RightIndex, 10, NfiqQualityScore.Good), Box(FingerPosition.RightMiddle, 110, NfiqQualityScore.Poor), Box(FingerPosition.RightRing, 210, NfiqQualityScore.Good)]);

        var errors = process.ProcessNonLiveScan(FingerPosition.PlainRightFour, Ridges(size, 0.3, 9), size, 500, false).Select(e => e.Message).ToArray();

        // One error is for the missing fourth finger and one for the poor segment, in that order.
        Assert.Equal(2, errors.Length);
        Assert.Equal("Expected 4, but only 3 were found", errors[0]);
        Assert.EndsWith(" was poor.", errors[1]);
    }

    [Fact]
    public void ProcessFingerprint_HoldsEachHandToItsAngleLimitAndHand()
    {
        var size = new Size(400, 200);
        var fingers = new[] { FingerPosition.RightIndex, FingerPosition.RightMiddle, FingerPosition.RightRing, FingerPosition.RightLittle };
        // Four good segments fill the slap; the fake angle check reports 45 and the fake hand
        // check reports false on every call.
        var process = Process(_ => fingers.Select((p, i) => new FingerprintSegment { Position = p, Rectangle = new Rectangle(10 + 95 * i, 20, 90, 160), Quality = NfiqQualityScore.Good }).ToArray(),
            (typeof(IAngleCheck), Fake<IAngleCheck>.Create(("CheckAngle", 45)).Object), (typeof(IHandCheck), Fake<IHandCheck>.Create(("CheckHandedness", false)).Object));
        var slap = Ridges(size, 0.3, 9);

        // The same 45 reading is refused on the right slap but not on the left, so the limit
        // depends on the hand; the false handedness result is reported as the opposite hand in
        // each case.
        Assert.Equal(new[] { Resources.AngleTooHigh, Resources.LeftHandSlapGiven },
            process.ProcessNonLiveScan(FingerPosition.PlainRightFour, slap, size, 500, false).Select(e => e.Message));
        Assert.Equal(new[] { Resources.RightHandSlapGiven },
            process.ProcessNonLiveScan(FingerPosition.PlainLeftFour, slap, size, 500, false).Select(e => e.Message));
    }

    [Fact]
    public void ProcessFingerprint_RefusesARollAlreadyGivenAsAnotherFinger()
    {
        var size = new Size(320, 320);
        // Each roll is segmented as one box over the whole image, labelled with the position being
        // processed.
        var process = Process(p => [new FingerprintSegment { Position = p, Rectangle = new Rectangle(0, 0, 320, 320) }]);
        var thumb = Ridges(size, 0.3, 9);

        // The thumb is accepted first, and the same pixels given again as the index are refused,
        // so the service has to keep earlier rolls between calls; a different pattern for the
        // index is accepted.
        Assert.Empty(process.ProcessNonLiveScan(FingerPosition.RightThumb, thumb, size, 500, false));
        Assert.Single(process.ProcessNonLiveScan(FingerPosition.RightIndex, thumb, size, 500, false));
        Assert.Empty(process.ProcessNonLiveScan(FingerPosition.RightIndex, Ridges(size, 1.6, 13), size, 500, false));
    }

    [Fact]
    public void Annotations_EachClickStepsToTheNextCodeThenClears()
    {
        // The message box is a fake with no set behaviour, and the settings are defaults.
        var container = Compose(Info(CaptureProfile.Type14), [typeof(AnnotationsViewModel)],
            (typeof(IMessageBox), Fake<IMessageBox>.Create().Object), (typeof(AdministrationSettings), new AdministrationSettings()));
        var annotations = container.GetExportedValue<AnnotationsViewModel>();
        var codes = annotations.AnnotationDetails.Select(x => x.Value).ToArray();
        Assert.NotEmpty(codes);

        // Each click moves the right index to the next code in list order and gives it a colour
        // other than Clear.
        foreach (var code in codes)
        {
            annotations.FingerClicked(FingerPosition.RightIndex);
            Assert.Equal(code, annotations.RightIndexAnnotation);
            Assert.NotEqual(ColorGradients.Clear, annotations.RightIndexColor);
        }
        // One click past the last code clears both the annotation and the colour, and the left
        // index stays untouched throughout.
        annotations.FingerClicked(FingerPosition.RightIndex);
        Assert.Null(annotations.RightIndexAnnotation);
        Assert.Equal(ColorGradients.Clear, annotations.RightIndexColor);
        Assert.Null(annotations.LeftIndexAnnotation);
    }

    // The licence service refuses every file it cannot trust; a throwaway key signs the files here to reach the later checks.
    private static (ILicenseService Service, string Licence, RSA Key) Licence()
    {
        // Each call makes a new temporary folder, so no licence file exists until Write creates
        // one.
        var folder = Directory.CreateTempSubdirectory("licence").FullName;
        var locations = new TestFileLocations(folder);
        var key = RSA.Create(2048);
        // The certificate is valid from a day before now to a day after and carries the public
        // half of the signing key; it is written to the folder in DER form.
        var cert = new CertificateRequest("CN=Test", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        File.WriteAllBytes(Path.Combine(folder, "CyvaTro License.cer"), cert.Export(X509ContentType.Cert));
        var type = typeof(ILicenseService).Assembly.GetType("CyvaTro.Fingerprint.Services.LicenseService", true)!;
        // The service is found by name and built through reflection, with the test locations,
        // default settings and null as its constructor arguments.
        var service = (ILicenseService)Activator.CreateInstance(type, locations, new AdministrationSettings(), null)!;
        return (service, Path.Combine(folder, "CyvaTro.lic"), key);
    }

    private static void Write(string path, string serialNo, RSA? key)
    {
        // Whitespace is preserved so that the document read back matches what was signed.
        var doc = new XmlDocument { PreserveWhitespace = true };
        doc.LoadXml($"<root><serialNo>{serialNo}</serialNo><machineNo>M1</machineNo></root>");
        if (key is not null)
        {
            var signed = new SignedXml(doc) { SigningKey = key };
            // An empty reference with the enveloped transform signs the whole document except the
            // signature element, which is then appended under the root.
            var reference = new Reference("");
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signed.AddReference(reference);
            signed.ComputeSignature();
            doc.DocumentElement!.AppendChild(doc.ImportNode(signed.GetXml(), true));
        }
        doc.Save(path);
    }

    [Fact]
    public void LicenseService_RefusesMissingExpiredUnsignedChangedAndOtherScannerFiles()
    {
        var (service, path, key) = Licence();
        // With no licence file yet, validation is expected to fail with the expired message.
        Assert.Contains("expired", Assert.Throws<LicenseException>(() => service.Validate("S1")).Message);

        Write(path, "S1", null);
        Assert.Contains("No Signature", Assert.Throws<LicenseException>(() => service.Validate("S1")).Message);

        Write(path, "S1", key);
        // Editing the serial after signing breaks the signature, so the service reports a changed
        // file rather than a wrong scanner.
        File.WriteAllText(path, File.ReadAllText(path).Replace(">S1<", ">S2<"));
        Assert.Contains("has been changed", Assert.Throws<LicenseException>(() => service.Validate("S2")).Message);

        Write(path, "S1", key);
        // A correctly signed file for S1 is refused when validated for scanner S2.
        Assert.Contains("does not match this scanner", Assert.Throws<LicenseException>(() => service.Validate("S2")).Message);

        // Moving the file's write time back eight days makes an otherwise valid file for S1 count
        // as expired.
        File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddDays(-8));
        Assert.Contains("expired", Assert.Throws<LicenseException>(() => service.Validate("S1")).Message);
    }
}
