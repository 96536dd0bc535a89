using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Database.Enums;
using CyvaTro.Efts;
using CyvaTro.Models;

namespace CyvaTro.Presentation.Abstract
{
  /// <summary>
  /// Export Service Interface.  This is an interface only and is imported by other modules to export
  /// efts files.    Implementations of this interface are exported by public implementations in 
  /// external modules to export the efts files to some destination.   This service only works
  /// on EFTS/EBTS files, each of which may have its own specific export implementation.
  /// </summary>
  [InheritedExport(typeof(IEftsFileSubmittor))]
  public abstract class IEftsFileSubmittor
  {
    /// <summary>
    /// Gets the name of the submittor (used for logging)
    /// </summary>
    public abstract string Name { get; }

    /// <summary>
    /// Checks to see if the efts file can be submitted (or used).
    /// </summary>
    /// <returns></returns>
    public abstract Task<bool> IsSubmittor(EftsFile efts);

    /// <summary>
    /// Task.  Export the Efs file to the given file path
    /// </summary>
    /// <param name="efts">Fully-formed EFTS file</param>
    /// <returns>Task to be completed</returns>
    public abstract Task<SubmissionResult> SubmitAsync(EftsFile efts);

    /// <summary>
    /// If true, then this is the override or 'last chance' submittor for an EFTS file.   Only one submittor should
    /// or can be the override
    /// </summary>
    public virtual bool IsOverride { get { return false; } }

    /// <summary>
    /// If true, this is the kind of submittor that can be submittor "by default", i.e. CyvaTro App
    /// can continue if this implementation is available, even if the submitted fails
    /// </summary>
    public virtual bool IsDefault { get { return false; } }

    /// <summary>
    /// Gets the <see cref="EnrollmentStatus"/> when this file is transmitted.  If <see cref="EnrollmentStatus.Complete"/> 
    /// is returned, the reference id will be used to send print cards.   If <see cref="EnrollmentStatus.New"/> is returned, the
    /// the reference id will be null, and the enrollment may require additional channeling actions.
    /// </summary>
    public virtual EnrollmentStatus TransmitStatus { get { return EnrollmentStatus.SubmissionComplete; } }

    /// <summary>
    /// Filled in by composition. UpdateLocation relies on the submittor having been created by the
    /// container; otherwise this stays null.
    /// </summary>
    [Import] private AdministrationSettings AdministrationSettings { get; set; }

    /// <summary>
    /// Updates the location of the efts file based on the <see cref="AdministrationSettings.Location"/>
    /// </summary>
    public void UpdateLocation(EftsFile efts)
    {
      // Only an empty Location field is filled, so a location already in the file is kept.
      if (efts["Location", 0, 0] == null) {
        efts["Location", 0, 0] = AdministrationSettings.Location;
      }
    }

    /// <summary>
    /// Determine if this service can export efts files offline.   
    /// </summary>
    public virtual bool CanSubmitOffline(string tot, string ori, string dai) => true;
  }
}
