/*
 * Decides whether a per-layout print settings object departs from the general card print settings.
 * It compares them field by field: printer, tray and paper size, each print toggle, the employer
 * option, the offsets, the margins and the slap rotation.
 */
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Printing.Extensions
{
	public static class CardLayoutPrintSettingsExtensions
	{
		/// <summary>
		/// Returns true as soon as any listed property differs, because the || chain
		/// short-circuits. Both arguments must be non-null. A property left out of this chain never
		/// counts as an override, so a new setting has to be added here to be detected.
		/// </summary>
		public static bool HasOverrides(this CardLayoutPrintSettings settings, CardPrintSettings cardPrintSettings)
		{
			return settings.DefaultPrinter != cardPrintSettings.DefaultPrinter ||
				settings.DefaultTray != cardPrintSettings.DefaultTray ||
				settings.DefaultPaperSize != cardPrintSettings.DefaultPaperSize ||
				
				settings.PrintBackground != cardPrintSettings.PrintBackground ||
				settings.PrintDemographics != cardPrintSettings.PrintDemographics ||
				settings.PrintDate != cardPrintSettings.PrintDate ||
				settings.PrintSubjectSignature != cardPrintSettings.PrintSubjectSignature ||
				settings.PrintOfficialSignature != cardPrintSettings.PrintOfficialSignature ||
				settings.PrintName != cardPrintSettings.PrintName ||
				settings.PrintReason != cardPrintSettings.PrintReason ||
				settings.EmployerPrintOption != cardPrintSettings.EmployerPrintOption ||
				
				settings.PrintOffsetX != cardPrintSettings.PrintOffsetX ||
				settings.PrintOffsetY != cardPrintSettings.PrintOffsetY ||
				settings.MarginLeft != cardPrintSettings.MarginLeft ||
				settings.MarginTop != cardPrintSettings.MarginTop ||
				settings.MarginRight != cardPrintSettings.MarginRight ||
				settings.MarginBottom != cardPrintSettings.MarginBottom ||
				settings.SlapRotation != cardPrintSettings.SlapRotation;
		}
	}
}
