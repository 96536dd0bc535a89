/*
 * Page lifecycle hooks: entering with an optional parameter, and leaving.
 */
namespace CyvaTro.UI.Abstract
{
    public interface IViewModelPage
    {
        void OnPageEnter(object parameter = null);

        void OnPageLeave();
    }
}
