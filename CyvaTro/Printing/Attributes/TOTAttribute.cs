/*
 * Marks a class as an inherited MEF export of IPrintSettingsOverride, with its TOT value exposed
 * as metadata that ITOTMetadata can read.
 */
using System.ComponentModel.Composition;

using CyvaTro.Printing.Abstract;


namespace CyvaTro.Printing.Attributes;

[MetadataAttribute, AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class TOTAttribute : InheritedExportAttribute
{
    public string? TOT { get; private set; }

    public TOTAttribute(string? tot) : base(typeof(IPrintSettingsOverride))
    {
        TOT = tot;
    }
}
