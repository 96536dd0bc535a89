/*
 * Null-object IPrintSettingsOverride, exported with null TOT and IsNullObject metadata; its
 * OverrideSettings leaves the view model unchanged.
 */
using System.ComponentModel.Composition;

using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.ViewModels;


namespace CyvaTro.Printing.Concrete;
[Export(typeof(IPrintSettingsOverride)), ExportMetadata("TOT", null), ExportMetadata("IsNullObject", true)]
public class PrintSettingsOverrideNull : IPrintSettingsOverride
{
    public PrintSettingsOverrideNull() { }

    public void OverrideSettings(PrintCardViewModel viewModel) { }
}
