/*
 * Contract that turns any object value into a string through Convert.
 */
namespace CyvaTro.Integration.Common.Abstract
{
    public interface IValueConverter
    {
        string Convert(object value);
    }
}
