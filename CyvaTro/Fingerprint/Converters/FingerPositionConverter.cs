/*
 * One-way converter that turns a FingerPosition binding value into its display name through
 * FingerName.GetFingerName.
 */
using System;
using System.Windows.Data;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Converters;

public class FingerPositionConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        FingerPosition? finger = value as FingerPosition?;
        // Null or any value that is not a FingerPosition throws InvalidOperationException instead
        // of returning a placeholder, and ConvertBack always throws.
        if (finger != null) return FingerName.GetFingerName(finger);
        
        throw new InvalidOperationException("Converter can only convert to value of type FingerPosition.");
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new Exception("Invalid call - one way only");
    }
}
