/*
 * Static WPF and WMI helpers for printing. They list print queues, check whether a queue or WMI
 * printer is available, and turn controls into FlowDocuments. The usual path is ControlToDocument
 * or VirtualControlToDocument to build a document, then PrintFlowDocument to send a copy of it to
 * the print dialog's queue. No state is kept between calls.
 */
using CyvaTro.Lite.Views.Documents;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml;

namespace CyvaTro.Lite.Services
{
    public static class PrintingService
    {
        public static List<string> GetPrinterNames()
        {
            LocalPrintServer printServer = new LocalPrintServer();
            return printServer.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections })
                .Select(x => x.Name)
                .ToList();
        }

        public static bool PrinterReady(string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName)) return false;

            LocalPrintServer printServer = new LocalPrintServer();

            try
            {
                // Only the existence of the queue is tested: success means the named queue could
                // be opened. Any exception, for example an unknown name, gives false.
                printServer.GetPrintQueue(printerName, new string[0]);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void PrintFlowDocument(FlowDocument doc)
        {
            //clone
            var content = XamlWriter.Save(doc);
            // A XAML save and load round trip builds a separate document, so the page sizing below
            // leaves the caller's document unchanged.
            var xaml = new StringReader(content);
            var reader = XmlReader.Create(xaml);
            FlowDocument clone = XamlReader.Load(reader) as FlowDocument;

            var pd = new PrintDialog()
            {
                PrintTicket = new PrintTicket()
                {
                    Duplexing = Duplexing.OneSided,
                    OutputColor = OutputColor.Color,
                    PageOrientation = PageOrientation.Portrait,
                    PageMediaSize = new PageMediaSize(PageMediaSizeName.NorthAmericaExecutive),
                    InputBin = InputBin.AutoSelect
                }
            };

            // Page size is taken from the dialog's printable area. The dialog is never shown, so
            // its ticket and default queue are used as they are.
            clone.PageHeight = pd.PrintableAreaHeight;
            clone.PageWidth = pd.PrintableAreaWidth;
            // Making the column as wide as the page keeps the content in a single column instead
            // of the FlowDocument's default multi-column layout.
            clone.ColumnWidth = pd.PrintableAreaWidth;

            IDocumentPaginatorSource idpSource = clone;

            pd.PrintDocument(idpSource.DocumentPaginator, "Printing");
        }

        public static FlowDocument ControlToDocument<T>(object data = null) where T : UserControl, new()
        {
            //instantiate control
            var uc = new T();
            uc.BeginInit();
            uc.DataContext = data;

            //render control
            uc.Measure(new Size(0, 0));
            // A zero-size measure and arrange inside Begin/EndInit forces bindings and a layout
            // pass on the detached control before it is wrapped.
            uc.Arrange(new Rect(new Size(0, 0)));
            uc.EndInit();
            uc.UpdateLayout();

            //create flowdocument
            FlowDocument doc = new FlowDocument();
            BlockUIContainer container = new BlockUIContainer();
            // The control becomes the container's child, so one instance can belong to only one
            // document.
            container.Child = uc;
            doc.Blocks.Add(container);

            return doc;
        }

        public static FlowDocument VirtualControlToDocument<T>(object data = null) where T : VirtualControl, new()
        {
            var uc = new T();
            uc.DataContext = data;
            uc.Render();

            //create flowdocument
            FlowDocument doc = new FlowDocument();
            BlockUIContainer container = new BlockUIContainer();
            container.Child = uc;
            doc.Blocks.Add(container);

            return doc;
        }

        [System.STAThread]
        public static bool IsConnected(string printerName)
        {
            if (printerName == null) return false;

            // Backslashes and single quotes are escaped for the WQL string literal. For example,
            // \\srv\HP becomes \\\\srv\\HP in the query.
            var escapedName = printerName.Replace("\\", "\\\\").Replace("'", "\\'");

            foreach (ManagementObject printer in new ManagementObjectSearcher("SELECT * FROM Win32_Printer WHERE Name='" + escapedName + "'").Get().Cast<ManagementObject>().ToList())
            {
                if (printer["PrinterStatus"] == null) return false;

                int status = int.Parse(printer["PrinterStatus"].ToString());
                // Only the first matching printer is examined. A status of 0 or 7 counts as not
                // connected and any other value as connected. When no printer matches, the method
                // returns false.
                return (status == 0 || status == 7) ? false : true;
            }

            return false;
        }
    }
}
