/*
 * Collection of one type's records that handles their creation, parsing and writing; any change to
 * it asks the file to refresh its CNT table.
 */
using CyvaTro.Efts.Abstract;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CyvaTro.Efts.Standard
{
    public abstract class Occurrence<T> : ObservableCollection<IRecord>, IOccurrence
        where T : IRecord, new()
    {
        public EftsFile EftsFile { get; set; }

        protected Occurrence()
        {
            CollectionChanged += (sender, args) =>
            {
                EftsFile?.UpdateCNT();
            };
        }

        /// <summary>
        /// EftsFile must be set, since Validation is read from it. Initialize runs before Add, so
        /// the record holds its file and LEN field when the change handler fires.
        /// </summary>
        public virtual T AddRecord()
        {
            var record = new T();
            record.Initialize(EftsFile);
            Add(record);
            if (EftsFile.Validation != null && !EftsFile.Validation.IsEmpty)
                EftsFile.LoadDefaults(record.RecordType);
            return record;
        }

        public virtual void Deserialize(byte[] data, ref int index)
        {
            AddRecord().Deserialize(data, ref index);
        }

        public void Serialize(List<byte> data)
        {
            // Records are written in ascending Order, not insertion order.
            foreach (var record in this.OrderBy(x => x.Order))
                record.Serialize(data);
        }
    }
}
