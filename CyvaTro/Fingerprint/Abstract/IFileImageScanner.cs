/*
 * Extends IScanBase with a capture that reads a named file, taking the card scan layout as a Type.
 */
using System;
using System.Threading.Tasks;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IFileImageScanner : IScanBase, IDisposable
    {
        Task StartCapture(string fileName, Type cardScanLayout);
    }
}
