/*
 * Wraps a record supplied by a derived class and maps its fields to typed values: indexers reach
 * fields by mnemonic or by number and item position, the Get helpers parse stored text, and the
 * Set overloads format values as text. Every Set overload ends in the string version, which writes
 * and raises PropertyChanged only when the text differs.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed
{
    public abstract class TypeBase : INotifyPropertyChanged
    {
        protected abstract IRecord Record { get; }

        public int Count => Record.Count;

        public string? this[string mnemonic]
        {
            get => Record[mnemonic];
            set
            {
                // Writes and notifies only on a real change, using the mnemonic itself as the
                // property name.
                if(Record[mnemonic] != value)
                {
                    Record[mnemonic] = value;
                    OnPropertyChanged(mnemonic);
                }
            }
        }

        public string? this[int fieldNumber]
        {
            // A bare field number addresses its first subfield's first item and raises no change
            // notice.
            get => Record[fieldNumber, 0, 0];
            set => Record[fieldNumber, 0, 0] = value;
        }

        public string? this[int fieldNumber, int row, int column]
        {
            get => Record[fieldNumber, row, column];
            set => Record[fieldNumber, row, column] = value;
        }

        public string? this[int fieldNumber, int row]
        {
            get => Record[fieldNumber, row];
            set => Record[fieldNumber, row] = value;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public virtual string? Get(int index) => this[index];

        /// <summary>
        /// Convert.ToInt16 returns 0 for null text and throws on non-numeric or out-of-range text.
        /// </summary>
        public virtual short GetShort(int index) => Convert.ToInt16(this[index]);

        /// <summary>
        /// Y, T and 1 read as true, N, F and 0 as false, anything else as null; Set(bool?) writes
        /// only Y or N.
        /// </summary>
        public virtual bool? GetBoolean(int index) => this[index] switch
        {
            "Y" => true,
            "T" => true,
            "1" => true,
            "N" => false,
            "F" => false,
            "0" => false,
            _ => null
        };

        public virtual DateTime? GetDate(int index) =>
            DateTime.TryParseExact(Get(index), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime) ? dateTime : null;

        /// <summary>
        /// Latin-1 maps each character to one byte of the same value, so bytes 0 to 255 round-trip
        /// with Set(byte[]).
        /// </summary>
        public virtual byte[]? GetByteArray(int index) => string.IsNullOrEmpty(this[index]) ? Array.Empty<byte>() : Encoding.Latin1.GetBytes(this[index]!);

        public virtual FingerPosition GetFingerPosition(int index) =>
            Enum.TryParse(Get(index), out FingerPosition position) ? position : FingerPosition.Unknown;

        public virtual string? GetText(int index)
        {
            var field = Record.GetField(index);

            var builder = new StringBuilder();
            // Each subfield's value goes on its own line, trailing line break included, so values
            // A and B give A, newline, B, newline.
            foreach (var subField in field)
                builder.AppendLine(subField.Value);

            return builder.ToString();
        }

        public virtual void Set(int index, string? value, [CallerMemberName] string? propertyName = null)
        {
            // Skipping equal values avoids redundant writes and change notices.
            if (this[index] != value)
            {
                this[index] = value;
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// The numeric overloads use invariant culture so the stored digits do not depend on the
        /// machine's settings.
        /// </summary>
        public virtual void Set(int index, int value, [CallerMemberName] string? propertyName = null) =>
            Set(index, value.ToString(CultureInfo.InvariantCulture), propertyName);

        public virtual void Set(int index, short value, [CallerMemberName] string? propertyName = null) =>
            Set(index, value.ToString(CultureInfo.InvariantCulture), propertyName);

        public virtual void Set(int index, bool? value, [CallerMemberName] string? propertyName = null)
        {
            if (value == null) Set(index, (string?)null, propertyName);
            else Set(index, value == true ? "Y" : "N", propertyName);
        }

        public virtual void Set(int index, DateTime? dateTime, [CallerMemberName] string? propertyName = null) => Set(index, dateTime?.ToString("yyyyMMdd", CultureInfo.InvariantCulture), propertyName);

        public virtual void Set(int index, byte[]? data, [CallerMemberName] string? propertyName = null)
        {
            var text = string.Empty;
            // Null data stores an empty string rather than null.
            if (data is not null) text = Encoding.Latin1.GetString(data);

            Set(index, text, propertyName);
        }

        public virtual void Set(int index, FingerPosition fingerPosition, [CallerMemberName] string? propertyName = null) => Set(index, fingerPosition.ToEfts(), propertyName);

        [NotifyPropertyChangedInvocator]
        public virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
            PropertyChanged?.Invoke(this, new(propertyName));
    }
}
