/*
 * Prints a batch of EFTS files as fingerprint cards and charges the client for each card. The
 * caller sets PrintingOptions and FileNames and then calls ExecuteAsync. DoWork first asks the
 * user to accept the total charge. For each file it then reads, validates and prints the card, and
 * records a charge. Failures are gathered into one message, the printed file names are kept in
 * SuccessList, and the temporary directory is cleared at the end.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Persistence.Abstract;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.UI.Properties;
using CyvaTro.UI.Services;
using CyvaTro.UI.Views.Dialogs;

namespace CyvaTro.Printing.Services
{
    [Export(typeof(PrintServerService))]
    public class PrintServerService : BusyService
    {
        private readonly ICardPrintService _cardPrinting;

        private readonly IFileLocations _fileLocations;

        private readonly IEventWriter _eventWriter;

        private readonly IBusyViewModel _busyViewModel;

        private readonly IMessageBox _messageBox;

        private readonly IChargeClientDataAccess _chargeClientDataAccess;

        private readonly IClientPriceDataAccess _clientPriceDataAccess;

        private readonly IEncryptionFactory _encryptionFactory;

        private readonly IVerifyEftsFactory _verifyEftsFactory;

        [ImportingConstructor]
        public PrintServerService(ICardPrintingFactory cardPrintingFactory, IEventWriter eventWriter, IFileLocations fileLocations, IMessageBox messageBox, IBusyViewModel busyViewModel,
            IChargeClientDataAccess chargeClientDataAccess, IClientPriceDataAccess clientPriceDataAccess, IEncryptionFactory encryptionFactory, IVerifyEftsFactory verifyEftsFactory)
        {
            // The printer is created once, here. CanPrint is false when the factory returns its
            // null object.
            _cardPrinting = cardPrintingFactory.Create();
            _eventWriter = eventWriter;
            _fileLocations = fileLocations;
            _messageBox = messageBox;
            _busyViewModel = busyViewModel;
            _chargeClientDataAccess = chargeClientDataAccess;
            _clientPriceDataAccess = clientPriceDataAccess;
            _encryptionFactory = encryptionFactory;
            _verifyEftsFactory = verifyEftsFactory;
        }

        public bool CanPrint => !_cardPrinting.IsNullObject;

        public PrintingOptions PrintingOptions { get; set; }

        public string[] FileNames { get; set; }

        public string[] SuccessList { get; set; }

        private bool IsChargeable { get; set; }

        /// <summary>
        /// Test prints and non-chargeable runs never charge. This reads PrintingOptions, so
        /// PrintingOptions must be set before the work starts.
        /// </summary>
        public bool SkipCharges => PrintingOptions.PrintTest || !IsChargeable;

        public async Task ExecuteAsync(bool isChargeable)
        {
            IsChargeable = isChargeable;

            // Passing null means e.Result is never set on this path, so failures reach the user
            // only through the message box at the end of DoWork.
            await DoWork(null);
        }

        protected override async Task DoWork(DoWorkEventArgs e)
        {
            // FileNames must be set before the run starts.
            ProgressTotal = FileNames.Length;

            var success = new List<string>();
            var failures = new System.Text.StringBuilder();

            var chargeDialogResult = await ShowPrintChargeDialogAsync();

            // Only an explicit true continues. False or null aborts before any file is touched,
            // which leaves SuccessList and the temporary directory as they were.
            if (chargeDialogResult.DialogResult != true)
            {
                _messageBox.ShowError("Charges were not accepted, printing job aborted", "Printing Canceled");

                return;
            }

            foreach (var fileName in FileNames)
            {
                if (!File.Exists(fileName))
                {
                    failures.AppendLine($"The EFTS File {Path.GetFileNameWithoutExtension(fileName)} was not found");

                    // This continue also skips IncrementProgress at the end of the loop.
                    continue;
                }

                try
                {
                    _cardPrinting.PrintingOptions = PrintingOptions;

                    var eftsBytes = await _encryptionFactory.ReadAsync(fileName);
                    using (var eftsFile = new EftsFile(eftsBytes))
                    {
                        // Validation runs before printing, so an invalid file throws into the
                        // catch without being printed or charged.
                        _verifyEftsFactory.ReadValidation(eftsFile);

                        await _cardPrinting.PrintAsync(eftsFile);

                        success.Add(Path.GetFileNameWithoutExtension(fileName));

                        // A charge is sent only after a successful print, once per file, for the
                        // configured number of copies. If SendCharge throws, the file is already
                        // in the success list and is also reported as a failure.
                        if (!SkipCharges && chargeDialogResult.Price > 0)
                        {
                            var name = eftsFile.Validation.GetName();
                            await _chargeClientDataAccess.SendCharge(name.First, name.Last, "PRINTCARD", PrintingOptions.Copies, null, "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    failures.AppendLine($"The EFTS File {Path.GetFileNameWithoutExtension(fileName)} could not be printed");
                    failures.AppendLine("» " + ex.Message);

                    _eventWriter.Write(ex);
                }

                IncrementProgress();
            }

            // e.Result is set only when DoWork is given event arguments, and OnCompleted then
            // shows it.
            if (e != null && failures.Length > 0)
                e.Result = failures.ToString();

            if (failures.Length > 0)
                _messageBox.ShowError(failures.ToString(), "Files Failed to Print");

            SuccessList = success.ToArray();

            _fileLocations.ClearTemporaryDirectory();
        }

        protected override void OnInitialize()
        {
            _busyViewModel.Text = "Printing Fingerprint Cards";
            _busyViewModel.IsIndeterminate = false;
        }

        protected override void OnCompleted(RunWorkerCompletedEventArgs e)
        {
            base.OnCompleted(e);

            if (e.Result != null)
            {
                _messageBox.ShowError((string)e.Result, "Printing Service Failed");
            }
        }

        private async Task<(decimal Price, bool? DialogResult)> ShowPrintChargeDialogAsync()
        {
            if (SkipCharges)
            {
                // A zero price with a true result lets printing go ahead with no dialog.
                return (0, true);
            }

            var price = await _clientPriceDataAccess.GetClientPriceAsync("PRINTCARD");

            if (price <= 0)
            {
                return (price, true);
            }

            // The total is the unit price times the number of file names times the copies, for
            // example 2.50 × 4 files × 2 copies = 20.00. Files that turn out to be missing are
            // still counted.
            price *= FileNames.Length * PrintingOptions.Copies;

            var dialog = new ChargeDialog(Resources.PrintChargeTitle, Resources.PrintChargeMessage, price);
            return (price, dialog.ShowDialog());
        }
    }
}
