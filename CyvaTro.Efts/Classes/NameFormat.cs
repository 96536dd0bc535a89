/*
 * Formats a Name as "Last,First Middle Suffix"; for example, Last "Smith" with the other parts
 * empty yields "Smith".
 */
using CyvaTro.Efts.Abstract;

namespace CyvaTro.Efts.Classes
{
    public class NameFormat : INameFormat
    {
        public string ToString(Name name)
        {
            // One pass collapses double spaces, then trimming removes edge spaces and a trailing
            // comma left by empty given names.
            return $"{name.Last},{name.First} {name.Middle} {name.Suffix}".Replace("  ", " ")
                .Trim().TrimEnd(',');
        }
    }
}
