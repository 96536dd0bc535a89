/*
 * Employer-printing choices with display names for the UI, written as the binary literals 0, 1 and
 * 2.
 */
using System.ComponentModel.DataAnnotations;


namespace CyvaTro.Printing.Enums;
public enum EmployerPrintOptions
{
    [Display(Name ="Do not print employer")]
    DoNotPrintEmployer  =0b0000,
    [Display(Name = "Print from enrollment")]
    PrintFromEnrollment =0b0001,
    [Display(Name = "Print from settings")]
    PrintFromSettings   =0b0010,
}
