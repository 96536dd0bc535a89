/*
 * Keeps the saved printing and scanning layout lists in step with the ICardLayout parts imported
 * through MEF. It also gives callers predicates that keep only the layouts whose saved entry is
 * enabled. When imports are satisfied, Initialize reconciles both lists and the settings are saved
 * at once. The predicates therefore read lists that already match the imported layouts.
 */
using System.ComponentModel.Composition;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Models;

namespace CyvaTro.Printing.Services
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ICardLayoutService))]
    public class CardLayoutService : ICardLayoutService, IPartImportsSatisfiedNotification
    {
        private FingerprintCardFormsSettings _fingerprintCardFormsSettings;

        private ICardLayout[] _cardLayouts;

        [ImportingConstructor]
        public CardLayoutService(FingerprintCardFormsSettings _fingerprintCardFormsSettings, [ImportMany] ICardLayout[] _cardLayouts)
        {
            this._fingerprintCardFormsSettings = _fingerprintCardFormsSettings;
            this._cardLayouts = _cardLayouts;
        }

        public Func<ICardLayout, bool> PrintLayoutFilteringPredicate
        {
            get
            {
                return (x) =>
                {
                    // A name with no saved entry counts as disabled. Two saved entries with the
                    // same name make SingleOrDefault throw.
                    var layout = _fingerprintCardFormsSettings.PrintingLayouts.SingleOrDefault(y => y.Name == x.CardName);

                    return layout?.Enabled ?? false;
                };
            }
        }

        public Func<ICardLayout, bool> ScanLayoutFilteringPredicate
        {
            get
            {
                return (x) =>
                {
                    var layout = _fingerprintCardFormsSettings.ScanningLayouts.SingleOrDefault(y => y.Name == x.CardName);

                    return layout?.Enabled ?? false;
                };
            }
        }

        public void OnImportsSatisfied()
        {
            Initialize();
            _fingerprintCardFormsSettings.Save();
        }

        public void Initialize()
        {
            // Only layouts marked PrintVisible take part in the printing list; ScanVisible plays
            // the same role for the scanning list below.
            var printLayouts = _cardLayouts.Where(x => x.PrintVisible).Select(x => x.CardName).ToArray();
            _fingerprintCardFormsSettings.PrintingLayouts = InitializeLayouts(printLayouts, _fingerprintCardFormsSettings.PrintingLayouts);

            var scanLayouts = _cardLayouts.Where(x => x.ScanVisible).Select(x => x.CardName).ToArray();
            _fingerprintCardFormsSettings.ScanningLayouts = InitializeLayouts(scanLayouts, _fingerprintCardFormsSettings.ScanningLayouts);
        }

        private static List<LayoutItem> InitializeLayouts(string[] cardLayouts, List<LayoutItem> layouts)
        {
            // Loops over a snapshot because entries are removed from the live list inside the
            // loop.
            var currentLayouts = layouts.ToArray();

            foreach (var printingLayout in currentLayouts)
            {
                // A saved name is dropped when no visible layout has it. It throws when the name
                // belongs to more than one visible layout.
                var count = cardLayouts.Count(x => x == printingLayout.Name);

                if (count == 0)
                {
                    layouts.Remove(printingLayout); // Remove layouts that are not in the card layouts
                }
                else if (count > 1)
                {
                    throw new InvalidOperationException("Found multiple card layouts with CardName: " + printingLayout.Name);
                }
            }

            foreach (var printingLayout in cardLayouts)
            {
                // Every new name is added as enabled. A name repeated among the visible layouts
                // but not yet saved is added only once. Saved entries that are duplicated throw.
                var count = layouts.Count(x => x.Name == printingLayout);

                if (count == 0)
                {
                    layouts.Add(new LayoutItem(printingLayout, true)); // Add new layouts that do not exist in the printing layouts
                }
                else if (count > 1)
                {
                    throw new InvalidOperationException("Found multiple card layouts with CardName: " + printingLayout);
                }
            }

            // Example: visible names [A, C] and saved [A disabled, B enabled] give [A disabled, C
            // enabled], sorted by name.
            return layouts.OrderBy(x => x.Name).ToList(); // Sort by name
        }
    }
}
