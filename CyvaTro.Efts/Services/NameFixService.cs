/*
 * Shortens a name in place until its text fits the first column's maximum length, which must be
 * set. It drops the suffix, then trims the middle name one letter at a time, then trims the first
 * name down to three letters, and finally trims the last name.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Services;

public class NameFixService : INameFixService
{
    public string ToString(FieldValidation validation, Classes.Name name)
    {
        var limit = validation.Columns[0].Length.Maximum!.Value;

        while (name.ToString().Length > limit)
        {
            if (name.Suffix?.Length > 0)
            {
                name.Suffix = null;
            }
            else if (name.Middle?.Length > 0)
            {
                name.Middle = name.Middle.Remove(name.Middle.Length - 1);
            }
            else if (name.First?.Length > 3)
            {
                name.First = name.First.Remove(name.First.Length - 1);
            }
            else
            {
                name.Last = name.Last?.Remove(name.Last.Length - 1);
            }
        }

        return name.ToString();
    }
}
