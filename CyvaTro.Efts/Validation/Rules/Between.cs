using CyvaTro.Efts.Validation.Properties;
using CyvaTro.Efts.Validations.ColumnValidations;
using System;
using System.Globalization;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.Rules;

/// <summary>
///   <para>   Class Between.   </para>
/// </summary>
/// <typeparam name="T"></typeparam>
public class Between<T> : ColumnValidationFunction where T : IComparable
{
    /// <summary>
    ///   <para>  The minimum.   </para>
    /// </summary>
    /// <value>  The minimum.   </value>
    private readonly T? _min;
    /// <summary>
    ///   <para>  The maximum.   </para>
    /// </summary>
    /// <value>  The maximum.   </value>
    private readonly T? _max;

    /// <summary>
    /// Initializes a new instance of the <see cref="Between{T}" /> class.
    /// </summary>
    /// <param name="_columnValidation"></param>
    /// <param name="_min">The minimum value.</param>
    /// <param name="_max">The maximum value.</param>
    public Between(ColumnValidation _columnValidation, T _min, T _max) : base(_columnValidation)
    {
        this._min = _min;
        this._max = _max;
    }

    /// <summary>
    /// Validates the specified value.
    /// </summary>
    /// <param name="value">The value of the object.</param>
    /// <returns>
    ///     If validation passes a null value is returned, otherwise a validation fail message.
    /// </returns>
    public override string? Validate(object? value)
    {
        // Returns null on a pass. A null value passes. Both bounds are inclusive: with min 1 and
        // max 10, the values 1 and 10 pass and 11 fails.
        if (value == null)
            return null;

        if (value is string valueText)
            if (valueText.Equals(default(T)))
                return null;

        T convertedValue;
        // If conversion or parsing throws, the exception is swallowed and the value passes. A
        // badly formatted value is therefore never reported by this rule.
        try
        {
            convertedValue = ConvertValue(value);
        }
        catch
        {
            return null;
        }

        //Range
        if (convertedValue.CompareTo(this._max) > 0 || convertedValue.CompareTo(this._min) < 0)
            return string.Format(Properties.Efts.Between_InvalidValue, this._min, this._max);

        return null;
    }

    /// <summary>
    ///   <para>           Converts the value.           </para>
    /// </summary>
    /// <param name="value">       The value.       </param>
    /// <returns>  T.   </returns>
    private T ConvertValue(object value)
    {
        // Date and time types are parsed from the value's text using ColumnValidation.DateFormat
        // and the invariant culture, so the text must match that format exactly.
        if (typeof(T) == typeof(DateTime))
            value = DateTime.ParseExact(value.ToString() ?? default!, ColumnValidation.DateFormat!, CultureInfo.InvariantCulture);
        if (typeof(T) == typeof(DateTimeOffset))
            value = DateTimeOffset.ParseExact(value.ToString() ?? default!, ColumnValidation.DateFormat!, CultureInfo.InvariantCulture);
        if (typeof(T) == typeof(DateOnly))
            value = DateOnly.ParseExact(value.ToString() ?? default!, ColumnValidation.DateFormat!, CultureInfo.InvariantCulture, DateTimeStyles.None);
        if (typeof(T) == typeof(TimeOnly))
            value = TimeOnly.ParseExact(value.ToString() ?? default!, ColumnValidation.DateFormat!, CultureInfo.InvariantCulture, DateTimeStyles.None);

        // For the date and time types the value already has type T here. Any other T goes through
        // IConvertible; for example, the text "42" becomes the int 42 when T is int.
        return (T)Convert.ChangeType(value, typeof(T));
    }
}
