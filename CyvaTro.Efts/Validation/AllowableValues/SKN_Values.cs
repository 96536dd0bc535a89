/*
 * Defines a required, unsorted allowable-value set of thirteen three-letter codes, each paired
 * with the same-named Properties.SkinTones member. The constructor fills a local collection and
 * only then assigns it to AllowableValueCollection.
 */
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.AllowableValues
{
    public class SKN_Values : CyvaTro.Efts.Serialization.AllowableValues
    {
        public SKN_Values()
        {
            Required = true;
            // Sorted is set false, and the entries below are added in an order that is not
            // strictly alphabetical: DRK before DBR, LGT before LBR, MED before MBR.
            Sorted = false;
            ShowKeyValue = false;

            var c = new AllowableValueCollection();

            c.Add(new AllowableValueLine("ALB", Properties.SkinTones.ALB));
            c.Add(new AllowableValueLine("BLK", Properties.SkinTones.BLK));
            c.Add(new AllowableValueLine("DRK", Properties.SkinTones.DRK));
            c.Add(new AllowableValueLine("DBR", Properties.SkinTones.DBR));
            c.Add(new AllowableValueLine("FAR", Properties.SkinTones.FAR));
            c.Add(new AllowableValueLine("LGT", Properties.SkinTones.LGT));
            c.Add(new AllowableValueLine("LBR", Properties.SkinTones.LBR));
            c.Add(new AllowableValueLine("MED", Properties.SkinTones.MED));
            c.Add(new AllowableValueLine("MBR", Properties.SkinTones.MBR));
            c.Add(new AllowableValueLine("OLV", Properties.SkinTones.OLV));
            c.Add(new AllowableValueLine("RUD", Properties.SkinTones.RUD));
            c.Add(new AllowableValueLine("SAL", Properties.SkinTones.SAL));
            c.Add(new AllowableValueLine("YEL", Properties.SkinTones.YEL));

            AllowableValueCollection = c;
        }


    }
}
