/*
 * A navigation entry with a page name and description. Its Command broadcasts a ShowPageMessage
 * for the page through the default WeakReferenceMessenger, and by default it is visible whatever
 * the online state.
 */
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using CyvaTro.Messages;

using static CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger;

namespace CyvaTro.Concrete;

public class NavigationItem(string pageName, string description)
{
    public virtual string PageName => pageName;

    public virtual string Description => description;

    public virtual ICommand Command => new RelayCommand(() => Default.Send(new ShowPageMessage(PageName)));

    public virtual bool IsVisible(bool isOnline) => true;
}
