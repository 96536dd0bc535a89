/*
 * Adds typed parameters and observable state to a modal view model; each instance starts with a
 * fresh S, and assigning State raises change notification.
 */
using CyvaTro.Lite.Abstract.Core;
using CommunityToolkit.Mvvm.ComponentModel;

namespace CyvaTro.Lite.ViewModel.Core
{
    public abstract class ModalViewModel<P, S> : ModalViewModel where S : ObservableObject, new()
    {
        private S _state;

        public ModalViewModel()
        {
            State = new S();
        }

        public P Params { get; set; }

        public S State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }
    }
}
