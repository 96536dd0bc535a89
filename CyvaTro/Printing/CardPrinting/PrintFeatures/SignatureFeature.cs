using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts;
using CyvaTro.Printing.Helpers;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

internal class SignatureFeature : Abstract.PrintFeature
{
	private CardPrintSettings _settings;

	[ImportingConstructor]
	public SignatureFeature(CardPrintSettings _cardPrintSettings) => _settings = _cardPrintSettings;

	public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement.GetType().Name == nameof(SignatureField);

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(uiElement is not SignatureField signatureField) return;

        Clear(signatureField);

        // Background-only prints leave whatever content the field already had.
        if(printingOptions.PrintBackgroundOnly) return;

        // Content is cleared before the settings checks, so a disabled or missing signature prints
        // blank.
        signatureField.Content = null;

        //if the field is a subject signature but we aren't printing that, then exit
        if(signatureField.SignatureType == Efts.Enums.SignatureType.Subject && !_settings.PrintSubjectSignature) return;

        //if the field is the official signature (as opposed to the subject sig) but we aren't printing the "official" signature, then exit
        if(signatureField.SignatureType == Efts.Enums.SignatureType.Official && !_settings.PrintOfficialSignature) return;

        // Signature types other than Subject and Official are always printed when present.
        var signature = efts.Signatures.GetBitmap(signatureField.SignatureType);

        if(signature == null) return;

        var image = new Image { Source = signature.BitmapToBitmapSource() };
        signatureField.Content = image;
    }
}
