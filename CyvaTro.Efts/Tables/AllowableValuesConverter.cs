/*
 * Builds an AllowableValues object from a read-only string-to-string dictionary. The three flags
 * are copied into a new instance, each optional delegate replaces the matching property only when
 * it is supplied, and every key/value pair becomes one AllowableValueLine.
 */
using System.Collections.ObjectModel;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Tables;

public static class AllowableValuesConverter
{
    public static AllowableValues ToValidationValues(this ReadOnlyDictionary<string, string> values, bool? required = null, bool sorted = false, bool showKeyValue = false, List<CopyTo> copyTo = null, Func<AllowableValueLine, bool> predicate = null, Func<AllowableValueLine, string> keySelector = null, Func<AllowableValueLine, string> descriptionSelector = null, Func<AllowableValueLine, string> valueSelector = null)
    {
        AllowableValues allowableValues = new AllowableValues()
        {
            Required = required,
            Sorted = sorted,
            ShowKeyValue = showKeyValue
        };

        // Null delegates are skipped, so any value AllowableValues assigns to these properties by
        // itself stays in place.
        if (predicate != null)
            allowableValues.Predicate = predicate;

        if (keySelector != null)
            allowableValues.KeySelector = keySelector;

        if (descriptionSelector != null)
            allowableValues.DescriptionSelector = descriptionSelector;

        if (valueSelector != null)
            allowableValues.ValueSelector = valueSelector;

        // Lines keep the dictionary's enumeration order. An empty dictionary gives an empty
        // collection, and a null one throws when the foreach enumerates it.
        foreach (KeyValuePair<string, string> pair in values)
            allowableValues.AllowableValueCollection.Add(new AllowableValueLine(pair.Key, pair.Value));

        return allowableValues;
    }
}
