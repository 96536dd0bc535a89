/*
 * Supplies predicates for choosing which card layouts to print or scan, plus an initialization
 * step.
 */
namespace CyvaTro.Printing.Abstract;
public interface ICardLayoutService
{
    Func<ICardLayout, bool> PrintLayoutFilteringPredicate { get; }
    Func<ICardLayout, bool> ScanLayoutFilteringPredicate { get; }

    void Initialize();
}
