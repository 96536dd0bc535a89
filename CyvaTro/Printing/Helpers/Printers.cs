using System.Drawing.Printing;

namespace CyvaTro.Printing.Helpers
{
	public static class Printers
	{
		/// <summary>
		/// The name of the Windows default printer, used when no printer was chosen.
		/// </summary>
		public static string DefaultPrinter => new PrinterSettings().PrinterName;
	}
}
