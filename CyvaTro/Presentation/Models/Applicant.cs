/*
 * Plain data only. DateOfBirth is nullable, so a missing birth date stays null instead of
 * DateTime.MinValue.
 */
using System;

namespace CyvaTro.Presentation.Models
{
  /// <summary>
  /// An applicant as returned by api/applicant/{key}.
  /// </summary>
  public class Applicant
  {
    public string ApplicantId { get; set; }

    public string FirstName { get; set; }

    public string MiddleName { get; set; }

    public string LastName { get; set; }

    public DateTime? DateOfBirth { get; set; }

    public string TOT { get; set; }

    public byte[] Efts { get; set; }
  }
}
