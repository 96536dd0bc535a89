/*
 * Adjusts settings on a PrintCardViewModel; TOTAttribute exports its implementations under this
 * contract.
 */
using CyvaTro.Printing.ViewModels;


namespace CyvaTro.Printing.Abstract;
public interface IPrintSettingsOverride
{
    void OverrideSettings(PrintCardViewModel viewModel);
}
