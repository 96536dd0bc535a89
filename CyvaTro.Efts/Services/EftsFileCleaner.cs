/*
 * Strips an EFTS file down to what its validation describes. It first empties every record type
 * that the file holds but validation lacks, then nulls each remaining field that validation has no
 * entry for.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Services;

public class EftsFileCleaner : IEftsFileCleaner
{
    public void RemoveUnusedFields(EftsFile eftsFile)
    {
        // remove all occurrences that are not described by validation
        foreach (var recordType in EnumExtensions.GetValues<RecordType>())
        {
            if (eftsFile.ContainsKey(recordType) && !eftsFile.Validation.ContainsKey(recordType))
            {
                eftsFile[recordType].Clear();
            }
        }

        // remove all fields that are not described by validation
        foreach (var recordOccurrences in eftsFile)
        {
            foreach (var record in recordOccurrences.Value)
            {
                // The field keys are copied to a list first, so writing to the record does not
                // disturb the sequence being looped over.
                foreach (var field in record.Select(x => x.Key).ToList())
                {
                    if (eftsFile.Validation[record.RecordType, field] == null)
                    {
                        record[field, 0, 0] = null;
                    }
                }
            }
        }
    }
}
