using System.ComponentModel.Composition;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Models.Settings;

namespace CyvaTro.Concrete
{
    /// <summary>
    /// The station settings last downloaded from the backend.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class StationInfoStore : IStationInfoStore
    {
        /// <summary>
        /// Null until set, and again after Clear.
        /// </summary>
        public StationSettings Settings { get; set; }

        public void Clear()
        {
            Settings = null;
        }
    }
}
