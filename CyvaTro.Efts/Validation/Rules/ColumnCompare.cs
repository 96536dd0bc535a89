/*
 * Base for rules that compare two column values with an operator chosen by a text key. The same
 * key also turns into a display word for failure messages, and it is only checked when one of the
 * two methods runs.
 */
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Efts.Validation.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.Rules;

public abstract class ColumnCompare<CompareType> : ColumnValidationFunction where CompareType : IComparable
{
    private readonly string _comparerKey;
    private readonly ColumnValidation _targetValidation;

    public ColumnCompare(ColumnValidation _originalValidation, string _comparerKey, ColumnValidation _targetValidation) : base(_originalValidation)
    {
        this._comparerKey = _comparerKey;
        this._targetValidation = _targetValidation;
    }

    /// <summary>
    /// Tests value1 against value2 in that order; e.g. key "&gt;=" with 5 and 5 gives CompareTo 0,
    /// so the result is true.
    /// </summary>
    public bool Compare(CompareType value1, CompareType value2)
    {
        // Any key other than the six listed, including one with extra spaces, throws
        // NotImplementedException here.
        bool returnValue = _comparerKey switch
        {
            ">" => value1.CompareTo(value2) > 0,
            "<" => value1.CompareTo(value2) < 0,
            "==" => value1.CompareTo(value2) == 0,
            "!=" => value1.CompareTo(value2) != 0,
            ">=" => value1.CompareTo(value2) >= 0,
            "<=" => value1.CompareTo(value2) <= 0,
            _ => throw new NotImplementedException("The comparer (" + _comparerKey + ") not found"),
        };

        return returnValue;
    }

    public string GetComparerName()
    {
        // Reads the localized wording for the operator from Resources, for use in message text.
        string returnValue = _comparerKey switch
        {
            ">" => Resources.GreaterThan,
            "<" => Resources.LessThan,
            "==" => Resources.EqualTo,
            "!=" => Resources.NotEqualTo,
            ">=" => Resources.GreaterThanOrEqualTo,
            "<=" => Resources.LessThanOrEqualTo,
            _ => throw new NotImplementedException("The comparer (" + _comparerKey + ") not found"),
        };

        return returnValue;
    }
}
