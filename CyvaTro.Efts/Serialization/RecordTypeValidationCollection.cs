/*
 * List of record-type validations indexed by record type; it returns null when absent and throws
 * on duplicates.
 */
using CyvaTro.Efts.Enums;
using System.Collections.Generic;
using System.Linq;

namespace CyvaTro.Efts.Serialization
{
    public class RecordTypeValidationCollection : List<RecordTypeValidation>
    {
        public RecordTypeValidation this[RecordType recordType] => this.SingleOrDefault(x => x.RecordType == recordType);
    }
}
