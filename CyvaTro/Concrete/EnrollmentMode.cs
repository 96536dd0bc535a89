/*
 * Base for one way of running an enrollment type. It lists allowed capture profiles and devices,
 * and takes TOT, ORI, DAI, navigation pages, first page and validation from its EnrollmentType
 * unless a subclass overrides them. IsTypeOf matches an EftsFile by its transaction fields, and
 * InitialPage and FirstPosition locate the starting page within NavigationItems.
 */
using System.Linq;

using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Services;

using static CyvaTro.Efts.Enums.CaptureDevice;
using static CyvaTro.Efts.Enums.CaptureProfile;

namespace CyvaTro.Concrete;

public abstract class EnrollmentMode(EnrollmentType enrollmentType)
{
    public abstract ITcnGenerator TcnGenerator { get; }

    public EnrollmentType EnrollmentType { get; set; } = enrollmentType;

    public bool StartEnrollment { get; set; } = true;

    public abstract CaptureProfile[] CaptureProfiles { get; set; }

    /// <summary>
    /// LiveScan and CardScan are allowed unless a subclass replaces the array; CanCapture checks
    /// membership.
    /// </summary>
    public virtual CaptureDevice[] CaptureDevices { get; set; } = [LiveScan, CardScan];

    public virtual string Text => EnrollmentType.Text;

    public virtual bool IsVisible => true;

    public object InitializationParameters { get; set; }

    public virtual bool RestrictPhotographOptionsByCaptureType { get; set; } = false;

    public bool IsCardScan { get; set; } = false;

    /// <summary>
    /// Each read builds a new generator; LocalCleaner likewise builds a new cleaner on every read.
    /// </summary>
    public virtual IFileNameGenerator FileNameGenerator => new FileNameGenerator();

    public virtual ILocalEftsFileCleaner LocalCleaner => new LocalEftsFileCleaner();

    public virtual bool DoGenerateTcnOnValidate => false;

    public virtual bool IsTypeOf(EftsFile eftsFile)
    {
        // All three of TOT, ORI and DAI must match by exact, case-sensitive string equality.
        return eftsFile.Transaction.TOT == TOT && eftsFile.Transaction.ORI == ORI && eftsFile.Transaction.DAI == DAI;
    }

    // Used to see if can do things like check XSDS versions in GetEnrollmentModeFactory.GetEnrollmentMode
    public virtual bool IsTypeOf(string tot, string ori, string dai) => tot == TOT && ori == ORI && dai == DAI;

    public virtual bool IsDefaultTypeOf(EftsFile eftsFile) => false;

    public bool CanCapture(CaptureProfile captureProfile) => CaptureProfiles.Any(x => x == captureProfile);

    public bool CanCapture(CaptureDevice captureDevice) => CaptureDevices.Any(x => x == captureDevice);

    // Every profile gets to do this.
    public virtual void Initialize(EftsFile eftsFile)
    {
    }

    /// <summary>
    /// Yields null when there is no EnrollmentType, while Text, FirstPage, TOT, ORI and DAI
    /// dereference it directly.
    /// </summary>
    public virtual NavigationItem[] NavigationItems => EnrollmentType?.NavigationItems;

    // This is in EnrollmentMode and EnrollmentType, in case of 496, you would likely set at the EnrollmentMode level!
    public virtual string FirstPage => EnrollmentType.FirstPage;

    // The EnrollmentMode can dynamically choose.
    public string InitialPage
    {
        get
        {
            NavigationItem item;
            // An empty FirstPage picks the first navigation item; otherwise it picks the item
            // whose PageName equals FirstPage. Items A, B, C with FirstPage B give B, and an
            // unknown FirstPage gives null.
            if (string.IsNullOrEmpty(FirstPage))
            {
                item = NavigationItems.FirstOrDefault();
            }
            else
            {
                item = NavigationItems.FirstOrDefault(x => x.PageName == FirstPage);
            }

            return item == null ? null : item.PageName;
        }
    }

    public int FirstPosition
    {
        get
        {
            // Index of FirstPage in NavigationItems, or 0 when FirstPage is empty or absent. Items
            // A, B, C with FirstPage B give 1, while an unknown name gives 0 even though
            // InitialPage gives null.
            if (string.IsNullOrEmpty(FirstPage))
            {
                return 0;
            }

            for (int index = 0; index < NavigationItems.Length; index++)
            {
                if (NavigationItems[index].PageName == FirstPage)
                {
                    return index;
                }
            }

            return 0;
        }
    }

    public virtual string TOT => EnrollmentType.TOT;

    public virtual string ORI => EnrollmentType.ORI;

    public virtual string DAI => EnrollmentType.DAI;

    public virtual string Validation => EnrollmentType.ValidationFileName;

    public virtual Validation TotValidation => EnrollmentType.TotValidation;
}
