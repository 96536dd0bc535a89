/*
 * Describes the values a field may take, as read from JSON, and turns them into a key-to-text
 * dictionary. Each line is a list whose first item is the key and whose optional second item is
 * the description. ItemsSource filters lines with Predicate, optionally sorts them, then maps each
 * line through KeySelector and either DescriptionSelector or, when ShowKeyValue is set,
 * ValueSelector.
 */
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Serialization;

public class AllowableValueCollection : List<AllowableValueLine>
{
    public AllowableValueLine this[string value]
    {
        // Keys are matched with ordinal equality, and the result is null when no line matches.
        get => Find(x => x.Key == value);
    }
}

public class AllowableValueLine : List<object>
{
    public AllowableValueLine()
    {
    }

    public AllowableValueLine(params object[] values)
    {
        AddRange(values);
    }

    /// <summary>
    /// Reading the key of an empty line throws, because element 0 must exist.
    /// </summary>
    public string Key => base[0].ToString()!;

    /// <summary>
    /// A one-item line such as ["M"] uses its key as its description.
    /// </summary>
    public string Description => Count > 1 ? base[1].ToString()! : Key;
}

public class AllowableValues
{
    [JsonPropertyName("allowableValues")]
    public AllowableValueCollection AllowableValueCollection { get; set; } = new();

    [JsonPropertyName("required")]
    public bool? Required { get; set; }

    [JsonPropertyName("sorted")]
    public bool Sorted { get; set; }

    [JsonPropertyName("showKeyValue")]
    public bool ShowKeyValue { get; set; }

    /// <summary>
    /// A new dictionary is built on every read, and two lines that give the same key make
    /// ToDictionary throw.
    /// </summary>
    public Dictionary<string, string> ItemsSource
    {
        get
        {
            var valueSelector = DescriptionSelector;

            if (ShowKeyValue)
            {
                valueSelector = ValueSelector;
            }

            var levels = AllowableValueCollection.Where(Predicate);

            if (Sorted)
            {
                // Sorting uses each line's Description, not the output of the chosen selector.
                levels = levels.OrderBy(x => x.Description);
            }

            return levels.ToDictionary(KeySelector, valueSelector);
        }
    }

    [JsonPropertyName("copyTo")]
    public List<CopyTo> CopyToList { get; set; } = new();

    public Func<AllowableValueLine, bool> Predicate { get; set; } = _ => true;

    public Func<AllowableValueLine, string> KeySelector { get; set; } = x => x.Key;

    public Func<AllowableValueLine, string> DescriptionSelector { get; set; } = x => x.Description;

    public Func<AllowableValueLine, string> ValueSelector { get; set; } = x => $"{x.Key} - {x.Description}";

    public StringComparison StringComparison { get; set; } = StringComparison.Ordinal;
}
