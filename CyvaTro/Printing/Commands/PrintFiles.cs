using CyvaTro.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Services;


namespace CyvaTro.Printing.Commands;
/// <summary>
/// What the print commands share: the EFTS files of the command parameter (or, with none, those chosen among the saved
/// ones) and the run of the print server service.
/// </summary>
internal static class PrintFiles
{
    /// <summary>
    /// A single string becomes a one-element array and other string sequences are copied. Null or
    /// anything else opens the chooser.
    /// </summary>
    public static string[] GetFileNames(object parameter, IFileLocations fileLocations) => parameter switch
    {
        string fileName          => [fileName],
        IEnumerable<string> list => list.ToArray(),
        _                        => ChooseFileNames(fileLocations)
    };

    private static string[] ChooseFileNames(IFileLocations fileLocations)
    {
        var dialog = new Microsoft.Win32.OpenFileDialog { Multiselect = true, Title = "Print EFTS Files", InitialDirectory = fileLocations.EftsFileDirectory, Filter = "EFTS Files|*.eft;*.enc" };
        // A cancelled dialog gives an empty array, which both commands treat as nothing to print.
        return dialog.ShowDialog() == true ? dialog.FileNames : [];
    }

    public static async Task PrintAsync(PrintServerService printServerService, PrintingOptions printingOptions, string[] fileNames)
    {
        // The service holds the options and file names as state, so both are assigned before
        // ExecuteAsync runs.
        printServerService.PrintingOptions = printingOptions;
        printServerService.FileNames = fileNames;

        await printServerService.ExecuteAsync(true);
    }
}
