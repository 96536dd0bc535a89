using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace CyvaTro.Integration.Common.PRG;

/// <summary>
/// Restores the model state kept in TempData (<see cref="Key"/>) by a redirect "with state".
/// </summary>
public class SerializeModelStateFilter : IPageFilter
{
    /// <summary>
    /// The JSON kept under this exact key must come from ModelStateSerializer.Serialize.
    /// </summary>
    public const string Key = "SerializeModelStateFilter.ModelState";

    public void OnPageHandlerSelected(PageHandlerSelectedContext context)
    {
    }

    public void OnPageHandlerExecuting(PageHandlerExecutingContext context)
    {
        // Only page models with a string under Key are touched; reading it with TryGetValue marks
        // the TempData entry for removal.
        if (context.HandlerInstance is not PageModel page || !page.TempData.TryGetValue(Key, out var value) || value is not string json)
            return;

        // Restored entries join the current model state before the handler runs.
        page.ModelState.Merge(ModelStateSerializer.Deserialize(json));
    }

    public void OnPageHandlerExecuted(PageHandlerExecutedContext context)
    {
    }
}
