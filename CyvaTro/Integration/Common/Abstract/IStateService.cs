/*
 * Contract with two yes/no checks on a state-or-country string value.
 */
namespace CyvaTro.Integration.Common.Abstract
{
    public interface IStateService
    {
        bool IsUnitedStates(string stateCountry);
        bool IsStateCode(string stateCountry);
    }
}
