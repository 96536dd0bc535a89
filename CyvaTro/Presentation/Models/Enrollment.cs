using System;

namespace CyvaTro.Presentation.Models
{
  /// <summary>
  /// A submission row of the paged list (api/applicant/page/{n}).
  /// </summary>
  public class Enrollment
  {
    /// <summary>
    /// Kept as a string; nothing here parses or checks its format.
    /// </summary>
    public string ApplicantId { get; set; }

    public string TCN { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public DateTime DateTime { get; set; }

    /// <summary>
    /// Status is free text; no enum limits its values here.
    /// </summary>
    public string Status { get; set; }
  }
}
