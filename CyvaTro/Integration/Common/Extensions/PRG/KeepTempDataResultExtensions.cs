/*
 * Serializes the page's ModelState to JSON and stores it in TempData under
 * SerializeModelStateFilter.Key. It returns the same result, so the call chains onto a redirect.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using CyvaTro.Integration.Common.PRG;

namespace CyvaTro.Integration.Common.Extensions.PRG;

public static class KeepTempDataResultExtensions
{
    public static IKeepTempDataResult WithModelStateOf(this IKeepTempDataResult actionResult, PageModel page)
    {
        string json = ModelStateSerializer.Serialize(page.ModelState);
        page.TempData[SerializeModelStateFilter.Key] = json;

        return actionResult;
    }
}
