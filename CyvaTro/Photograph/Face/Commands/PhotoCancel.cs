/*
 * MEF-exported "Photo Cancel" command that navigates back through the page activation service when
 * run. It is always enabled, and its CanExecuteChanged forwards to WPF's
 * CommandManager.RequerySuggested, so bound controls re-query CanExecute whenever WPF suggests it.
 */
namespace CyvaTro.Photograph.Face.Commands {
  using System;
  using System.ComponentModel.Composition;
  using System.Windows.Input;
  using CommunityToolkit.Mvvm.Input;
  using CyvaTro.Abstract;
  using CyvaTro.Models;

  [Export("Photo Cancel", typeof(ICommand))]
  internal class PhotoCancel : ICommand {
    private readonly AdministrationSettings _administrationSettings;
    private readonly IPageActivation _pageActivation;
    private readonly ICurrentUser _currentUser;

    [ImportingConstructor]
    public PhotoCancel(IPageActivation pageActivation) {
      _pageActivation = pageActivation;
    }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) {
      _pageActivation.GoBack();
    }

    public event EventHandler CanExecuteChanged {
      add => CommandManager.RequerySuggested += value;
      remove => CommandManager.RequerySuggested -= value;
    }
  }
}
