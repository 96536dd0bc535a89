/*
 * MEF exports every implementing type as a store with a settable StationSettings property and a
 * Clear method.
 */
using System.ComponentModel.Composition;
using CyvaTro.Contracts.Models.Settings;

namespace CyvaTro.Abstract
{
    [InheritedExport]
    public interface IStationInfoStore
    {
        StationSettings Settings { get; set; }

        void Clear();
    }
}
