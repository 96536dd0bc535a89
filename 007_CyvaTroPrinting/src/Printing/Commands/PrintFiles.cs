using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Services;


namespace CyvaTro.Printing.Commands;
/// <summary>
/// What the print commands share: the EFTS files of the command parameter and the run of the print server service.
/// </summary>
internal static class PrintFiles
{
    public static string[] GetFileNames(object parameter) => parameter switch
    {
        string fileName          => [fileName],
        IEnumerable<string> list => list.ToArray(),
        _                        => []
    };

    public static async Task PrintAsync(PrintServerService printServerService, PrintingOptions printingOptions, string[] fileNames)
    {
        printServerService.PrintingOptions = printingOptions;
        printServerService.FileNames = fileNames;

        await printServerService.ExecuteAsync(true);
    }
}
