/*
 * Picks a submittor for an EFTS file from all submittors that MEF composes, and the factory is
 * shared as one instance. GetSubmittor tries the non-default submittors, those with IsOverride
 * first, and returns the first whose IsSubmittor is true. Otherwise it returns the single default
 * submittor and throws when there is none. CanSubmitOffline is true when any submittor allows it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Efts;

namespace CyvaTro.Presentation.Services.Submissions;

[PartCreationPolicy(CreationPolicy.Shared)]
[Export(typeof(ISubmittorFactory))]
internal class SubmittorFactory : ISubmittorFactory
{
    [ImportMany(typeof(IEftsFileSubmittor))]
    public IEnumerable<IEftsFileSubmittor> EftsFileSubmittors { get; set; }

    public bool CanSubmitOffline(string tot, string ori, string dai)
    {
        return EftsFileSubmittors.Any(submittor => submittor.CanSubmitOffline(tot, ori, dai));
    }

    public async Task<IEftsFileSubmittor> GetSubmittor(EftsFile efts)
    {
        // Ordering by a descending bool puts IsOverride true before false. The sort is stable, so
        // composition order is kept within each group, and that order decides which of two
        // claiming submittors wins.
        var submittors = EftsFileSubmittors.Where(x => !x.IsDefault).OrderByDescending(x => x.IsOverride).ToList();
        foreach (var submittor in submittors)
        {
            if (await submittor.IsSubmittor(efts))
                return submittor;
        }

        // SingleOrDefault throws its own InvalidOperationException when more than one submittor is
        // marked default.
        var defaultSubmittor = EftsFileSubmittors
            .SingleOrDefault(submittor => submittor.IsDefault);

        if (defaultSubmittor == null)
        {
            throw new InvalidOperationException("The default EFTS Submittor was missing");
        }

        return defaultSubmittor;
    }
}
