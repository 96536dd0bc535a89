/*
 * Holds an annotation's value, description and type; the debugger shows it as value, then
 * description.
 */
using System.Diagnostics;
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.Models
{
  [DebuggerDisplay("{Value}: {Description}")]
  public class AnnotationDetails
  {
    public string? Value { get; set; }
    public string? Description { get; set; }
    public AnnotationType AnnotationType { get; set; }
  }
}
