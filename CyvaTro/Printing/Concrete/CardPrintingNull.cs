/*
 * Null-object ICardPrintService. Both PrintAsync overloads finish at once without printing, and
 * GenerateAsync yields a null Bitmap. IsNullObject is true both as a property and as MEF export
 * metadata, which importers can filter on.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using CyvaTro.Efts;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Concrete;

[Export(typeof(ICardPrintService))]
[ExportMetadata("IsNullObject", true)]
public class CardPrintingNull : ICardPrintService
{
    public async Task PrintAsync(string eftsFile) {
        await Task.CompletedTask;
    }

    public async Task PrintAsync(EftsFile efts) {
        await Task.CompletedTask;
    }

    public Task<Bitmap?> GenerateAsync(EftsFile efts) {
        return Task.FromResult<Bitmap?>(null);
    }

    public PrintingOptions PrintingOptions { get; set; }
    public string EftsFile { get; set; }

    public bool IsNullObject => true;
}
