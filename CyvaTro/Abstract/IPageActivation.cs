/*
 * Navigation contract that shows a page by name with an optional parameter and returns its
 * UserControl, plus back, logoff, restart and shutdown actions.
 */
using System.Windows.Controls;

namespace CyvaTro.Abstract;

public interface IPageActivation
{
    UserControl Show(string pageName, object parameter = null);

    void CloseEnrollment();

    void GoBack();

    void GoBack(int skip);

    void Logoff();

    void Restart();

    void ShutDown();
}
