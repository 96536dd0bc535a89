/*
 * Defines a required, unsorted allowable-value set of two codes, F and M, each paired with its
 * Properties.Sex member and assigned in the constructor.
 */
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.AllowableValues
{
    public class SEX_Values : CyvaTro.Efts.Serialization.AllowableValues
    {
        public SEX_Values()
        {
            Required = true;
            Sorted = false;
            ShowKeyValue = false;

            var c = new AllowableValueCollection();

            c.Add(new AllowableValueLine("F", Properties.Sex.F));
            c.Add(new AllowableValueLine("M", Properties.Sex.M));

            AllowableValueCollection = c;
        }


    }
}
