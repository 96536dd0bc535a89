/*
 * Compares two sequences as unordered collections by count and membership, using the default
 * equality for T.
 */
namespace CyvaTro.Integration.Common.Extensions;

public static class IEnumerableExtensions
{
    public static bool AreListsEqual<T>(this IEnumerable<T> list1, IEnumerable<T> list2)
    {
        if (list1.Count() != list2.Count())
            return false;

        var comparer = EqualityComparer<T>.Default;

        // Membership is checked one item at a time without counting repeats, so [1,1,2] and
        // [1,2,2] compare equal because both counts are 3.
        return !list1.Any(item => !list2.Contains(item, comparer));
    }
}
