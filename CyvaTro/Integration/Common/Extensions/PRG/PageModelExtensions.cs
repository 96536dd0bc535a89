using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;

namespace CyvaTro.Integration.Common.Extensions.PRG;

public static class PageModelExtensions
{
    /// <summary>
    /// A method that wraps the default RedirectToPage and supports ModelState
    /// </summary>
    /// <param name="pageModel">The Page that you are redirecting to</param>
    /// <returns>A wrapped redirect result that supports PRG ModelState</returns>
    public static IKeepTempDataResult RedirectToAreaWithState(this PageModel pageModel) =>
        pageModel.RedirectToPage($"/{pageModel.Request.Path.GetPageNameWithoutArea()}", new { Area = pageModel.Request.Path.GetArea() })
            .WithModelStateOf(pageModel);

    /// <summary>
    /// A method that wraps the default RedirectToPage and supports ModelState
    /// </summary>
    /// <param name="pageModel">The Page that you are redirecting to</param>
    /// <returns>A wrapped redirect result that supports PRG ModelState</returns>
    public static IKeepTempDataResult RedirectToAreaIndexWithState(this PageModel pageModel) =>
        pageModel.RedirectToPage($"/{pageModel.Request.Path.GetPageNameWithoutArea()}/Index", new { Area = pageModel.Request.Path.GetArea() })
            .WithModelStateOf(pageModel);

    /// <summary>
    /// A method that wraps the default RedirectToPage and supports ModelState
    /// </summary>
    /// <param name="pageModel">The Page that you are redirecting to</param>
    /// <returns>A wrapped redirect result that supports PRG ModelState</returns>
    public static IKeepTempDataResult RedirectToAreaIndexWithState(this PageModel pageModel, object queryParams)
    {
        string area = pageModel.Request.Path.GetArea();
        string pageNameWithoutArea = pageModel.Request.Path.GetPageNameWithoutArea();

        // Area is added after the query values are copied. RouteValueDictionary.Add throws if
        // queryParams already has an "area" key, because keys are case-insensitive.
        RouteValueDictionary routeValues = new(queryParams)
                                            {
                                                { "area", area }
                                            };

        return pageModel.RedirectToPage($"/{pageNameWithoutArea}/Index", routeValues).WithModelStateOf(pageModel);
    }

    /// <summary>
    /// A method that wraps the default RedirectToPage and supports ModelState
    /// </summary>
    /// <param name="pageModel">The Page that you are redirecting to</param>
    /// <returns>A wrapped redirect result that supports PRG ModelState</returns>
    public static IKeepTempDataResult RedirectToCreateWithState(this PageModel pageModel)
    {
        PathString path = pageModel.Request.Path;

        // The current request path is used as the page name.
        return pageModel.RedirectToPage(path).WithModelStateOf(pageModel);
    }

    /// <summary>
    /// A method that wraps the default RedirectToPage and supports ModelState
    /// </summary>
    /// <param name="pageModel">The Page that you are redirecting to</param>
    /// <returns>A wrapped redirect result that supports PRG ModelState</returns>
    public static IKeepTempDataResult RedirectToPageWithState(this PageModel pageModel) =>
        pageModel.RedirectToPage(pageModel.Request.Path.GetPageName(), new { id = pageModel.Request.Path.GetId() })
            .WithModelStateOf(pageModel);

    /// <summary>
    /// A method that wraps the default RedirectToPage and supports ModelState
    /// </summary>
    /// <param name="pageModel">The Page that you are redirecting to</param>
    /// <returns>A wrapped redirect result that supports PRG ModelState</returns>
    public static IKeepTempDataResult RedirectToIndexPageWithState(this PageModel pageModel) =>
        pageModel.RedirectToPage($"{pageModel.Request.Path.GetPageName()}/Index", new { id = pageModel.Request.Path.GetId() })
            .WithModelStateOf(pageModel);

    /// <summary>
    /// A method that wraps the default RedirectToPage and supports ModelState
    /// </summary>
    /// <param name="pageModel">The Page that you are redirecting to</param>
    /// <returns>A wrapped redirect result that supports PRG ModelState</returns>
    public static IKeepTempDataResult RedirectWithState(this PageModel pageModel) =>
        new RedirectResult(pageModel.Request.Path).WithModelStateOf(pageModel);
}
