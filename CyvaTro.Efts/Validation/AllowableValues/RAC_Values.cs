/*
 * Defines a required, unsorted allowable-value set of five single-letter codes, each paired with
 * the same-named Properties.Races member. The constructor fills a local collection and only then
 * assigns it to AllowableValueCollection.
 */
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.AllowableValues
{
    public class RAC_Values : CyvaTro.Efts.Serialization.AllowableValues
    {
        public RAC_Values()
        {
            Required = true;
            Sorted = false;
            ShowKeyValue = false;

            var c = new AllowableValueCollection();

            c.Add(new AllowableValueLine("A", Properties.Races.A));
            c.Add(new AllowableValueLine("B", Properties.Races.B));
            c.Add(new AllowableValueLine("I", Properties.Races.I));
            c.Add(new AllowableValueLine("U", Properties.Races.U));
            c.Add(new AllowableValueLine("W", Properties.Races.W));

            AllowableValueCollection = c;
        }


    }
}
