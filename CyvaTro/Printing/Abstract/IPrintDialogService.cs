/*
 * Builds a WPF PrintDialog for a named printer, copy count and page size.
 */
using System.Windows.Controls;


namespace CyvaTro.Printing.Abstract;
public interface IPrintDialogService
{
    PrintDialog IntializePrintDialog(string printer, int? copies, float desiredWidth, float desiredHeight);
}
