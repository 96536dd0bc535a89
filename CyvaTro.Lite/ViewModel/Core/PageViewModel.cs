/*
 * Base types for page view models; the generic form makes subclasses accept a typed parameter
 * object through Initialize.
 */
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Concrete.Events;

namespace CyvaTro.Lite.ViewModel.Core
{
    public abstract class PageViewModel : ComponentViewModel, IPageViewModel
    {
    }

    public abstract class PageViewModel<P> : PageViewModel
    {
        public abstract void Initialize(P parameters);
    }
}
