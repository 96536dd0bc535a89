/*
 * Models the demographics record, which adds its IDC field on Initialize and can strip every field
 * outside a fixed set of kept numbers.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Enums;
using System.Collections.Generic;
using System.Linq;

namespace CyvaTro.Efts.Standard
{
    public class Type02 : RecordText
    {
        private const int T2_IDC = 2; // Image Designation Character

        public override void Initialize(EftsFile eftsFile)
        {
            base.Initialize(eftsFile);
            Add(T2_IDC, new FieldIDC(eftsFile, this, T2_IDC));
        }

        public override int Order => 0;
        public override RecordType RecordType => RecordType.Demographics;

        public void ClearPII()
        {
            // Loops over a sorted copy of the field numbers so Remove can run inside the loop;
            // only LEN, IDC, DPR, IMA and AMP are kept, every other field is removed.
            foreach (int fieldNumber in new SortedList<int, Field>(this).Select(x => x.Key))
            {
                if (fieldNumber == Typed.FieldNumbers.T2_LEN || fieldNumber == T2_IDC || fieldNumber == Typed.FieldNumbers.T2_DPR || fieldNumber == Typed.FieldNumbers.T2_IMA || fieldNumber == Typed.FieldNumbers.T2_AMP)
                {
                    continue;
                }

                Remove(fieldNumber);
            }
        }
    }

    public class Type02Occurrence : Occurrence<Type02>
    {
        public Type02 this[int index]
        {
            get => base[index] as Type02;
        }
    }
}
