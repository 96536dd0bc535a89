/*
 * Always-enabled command that sends an empty PhotoGrabMessage through
 * WeakReferenceMessenger.Default; registered recipients do the grabbing, and the send does nothing
 * if none are registered.
 */
namespace CyvaTro.Photograph.Face.Commands {
  using System;
  using System.ComponentModel.Composition;
  using System.Windows.Input;
  using CommunityToolkit.Mvvm.Input;
  using CommunityToolkit.Mvvm.Messaging;
  using CyvaTro.Photograph.Face.Messages;

  [Export("Photo Grab", typeof(ICommand))]
  internal class PhotoGrab : ICommand {
    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) {
      WeakReferenceMessenger.Default.Send(new PhotoGrabMessage());
    }

    public event EventHandler CanExecuteChanged {
      add => CommandManager.RequerySuggested += value;
      remove => CommandManager.RequerySuggested -= value;
    }
  }
}
