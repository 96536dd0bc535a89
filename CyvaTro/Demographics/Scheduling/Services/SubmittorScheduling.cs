/*
 * Submits EFTS files whose TOT field reads SCHEDULING by passing them to the scheduling submit
 * service and wrapping the returned error strings in a SubmissionResult. It reports itself as
 * neither the default nor an override submittor, and it allows offline submission whatever
 * arguments it is given.
 */
using CyvaTro.Efts;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using CyvaTro.PreEnrollment.Abstract;

using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace CyvaTro.Demographics.Scheduling.Services;

public class SubmittorScheduling : IEftsFileSubmittor
{
	#region Dependancy
	private readonly ISchedulingSubmitService _schedulingSubmitService;
	#endregion

	[ImportingConstructor]
	public SubmittorScheduling(ISchedulingSubmitService schedulingSubmitService)
	{
		_schedulingSubmitService = schedulingSubmitService;
	}

    #region Properties

    public override bool IsOverride
    {
        get { return false; }
    }

    public override bool IsDefault
    {
        get { return false; }
    }

    public override string Name
    {
        get { return "Scheduling"; }
    }

    #endregion

    public override bool CanSubmitOffline(string tot, string ori, string dai)
    {
        return true;
    }

	public override async Task<bool> IsSubmittor(EftsFile efts)
	{
		// Nothing real is awaited here; the check runs synchronously and only matches the
		// asynchronous signature.
		await Task.CompletedTask;
		// Only the first occurrence of TOT is compared, and the match is exact and case-sensitive.
		return efts["TOT", 0, 0] == "SCHEDULING";
	}

	protected virtual void RemoveExtraFields(EftsFile eftsFile)
	{ }

	public override async Task<SubmissionResult> SubmitAsync(EftsFile efts)
	{
		string[] errors = await _schedulingSubmitService.SubmitAsync(efts);
		return new SubmissionResult()
		{
			Errors = errors
		};
	}
}
