/*
 * Event arguments carrying a single mnemonic string, settable after construction.
 */
using System;

namespace CyvaTro.Concrete;

public class ItemsSourceEventArgs(string mnemonic) : EventArgs
{
    public string Mnemonic { get; set; } = mnemonic;
}
