using System.ComponentModel.Composition;
using System.Text;

using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Validation.RecordTypes.Type02;

using static System.ComponentModel.Composition.CreationPolicy;

namespace CyvaTro.Concrete;

[Export(typeof(IEftsFileDataParser)), PartCreationPolicy(Shared)]
public class EftsFileDataParser : IEftsFileDataParser
{
    /// <summary>
    /// Takes NAM from the demographics record. An empty value, or one already holding a comma, is
    /// used as it is.
    /// </summary>
    public Name ParseName(EftsFile eftsFile)
    {
        // Type 8.012: DOD
        string raw = eftsFile.GetField<NAM>(0, 0);   // write-in no separator, H/OC no separator, Single name, single field DCFSIS

        // No space, it's either single field DCFSIS or with separator.
        if (string.IsNullOrEmpty(raw) || raw.Contains(","))
        {
            return new Name(raw);
        }

        // Handle subfields, for example should have JOHN,DOE from JOHN/DOE.
        string name = GetAllSubfields(RecordType.Demographics, eftsFile, "NAM");

        // Replace first space found OR do nothing since no Separator on input and this is non-fatal.
        int index = name.IndexOf(" ");

        // GetAllSubfields always adds a trailing space, so IndexOf is never -1 here. Subfields
        // JOHN and DOE give "JOHN DOE ", which becomes "JOHN,DOE ".
        return new Name(name.Remove(index, 1).Insert(index, ","));
    }

    private string GetAllSubfields(RecordType recordType, EftsFile eftsFile, string mnemonic)
    {
        StringBuilder builder = new();
        int index = 0;
        // The first subfield is appended even when empty; reading stops at the first empty one
        // after it.
        do
        {
            builder.Append(eftsFile[recordType, mnemonic, 0, index] + " ");
            index++;
        }
        while (!string.IsNullOrEmpty(eftsFile[recordType, mnemonic, 0, index]));

        return builder.ToString();
    }
}
