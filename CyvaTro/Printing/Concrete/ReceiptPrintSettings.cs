/*
 * Shared, MEF-exported, serializable receipt-printing settings that hold a default printer and
 * override FileName with "ReceiptPrint" for SettingsBase.
 */
using System.ComponentModel.Composition;

using CyvaTro.Models;


namespace CyvaTro.Printing.Concrete;
[PartCreationPolicy(CreationPolicy.Shared), Export]
[Serializable]
public class ReceiptPrintSettings : SettingsBase<ReceiptPrintSettings>
{
    public string? DefaultPrinter { get; set; }
    protected override string FileName => "ReceiptPrint";
}
