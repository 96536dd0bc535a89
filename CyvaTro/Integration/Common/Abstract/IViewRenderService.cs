/*
 * Contract for checking whether a partial view exists and for rendering partials or views to
 * strings asynchronously, with or without a model.
 */
namespace CyvaTro.Integration.Common.Abstract
{
    public interface IViewRenderService
    {
        bool ViewExists(string partialName);

        Task<string> RenderPartialToStringAsync<T>(string partialName, T model);

        Task<string> RenderPartialToStringAsync(string partialName);

        Task<string> RenderViewToStringAsync<T>(string viewName, T model);
    }
}
