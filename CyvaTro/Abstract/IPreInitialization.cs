/*
 * Contract that initializes settings from a given Station model.
 */
using CyvaTro.Models;

namespace CyvaTro.Abstract
{
    public interface IPreInitialization
    {
        void InitializeSettings(Station station);
    }
}
