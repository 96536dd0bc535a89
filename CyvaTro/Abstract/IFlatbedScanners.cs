/*
 * Reports whether TWAIN is installed and lists flatbed scanner devices asynchronously; disposable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CyvaTro.Abstract;

public interface IFlatbedScanners : IDisposable
{
    bool IsTwainInstalled { get; }

    Task<IList<string>> GetDevicesAsync();

    void Initialize();
}
