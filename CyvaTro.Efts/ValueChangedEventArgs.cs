/*
 * Event data for one changed cell: field, row index, column and new value, all settable after
 * construction.
 */
using System;

namespace CyvaTro.Efts
{
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(string field, int row, string column, string value)
        {
            Field = field;
            Row = row;
            Column = column;
            Value = value;
        }
        public string Field { get; set; }
        public int Row { get; set; }
        public string Column { get; set; }
        public string Value { get; set; }
    }
}
