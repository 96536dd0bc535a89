/*
 * Base for step controls, with back and auto-advance flags, lifecycle hooks and two events. The
 * generic form creates its state object on construction, and any property change on that state
 * raises ControlUpdated, so listeners can react to edits without knowing the state type.
 */
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Concrete.Events;
using System;

namespace CyvaTro.Lite.ViewModel.Core
{
    public abstract class ControlViewModel : ComponentViewModel, IControlViewModel
    {
        public bool AutoNext { get; set; }

        /// <summary>
        /// Back navigation is allowed unless a derived control turns it off.
        /// </summary>
        public bool AllowBack { get; set; } = true;

        public event EventHandler ControlUpdated;
        protected virtual void OnUpdated(EventArgs e)
        {
            ControlUpdated?.Invoke(this, e);
        }

        public event EventHandler<ServiceNavigationEventArgs> RequestNavigate;
        protected virtual void OnRequestNavigate(ServiceNavigationEventArgs e)
        {
            RequestNavigate?.Invoke(this, e);
        }

        public virtual void Loaded()
        {

        }

        /// <summary>
        /// Returns true by default, so controls that don't override it always pass.
        /// </summary>
        public virtual bool Validate()
        {
            return true;
        }

        public virtual void Unloaded()
        {

        }
    }

    public abstract class ControlViewModel<P, S> : ControlViewModel
        where S : CommunityToolkit.Mvvm.ComponentModel.ObservableObject, new()
    {
        private S _state;

        public ControlViewModel()
        {
            _state = new S();
            State.PropertyChanged += State_PropertyChanged;
        }

        protected void State_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnUpdated(e);
        }

        public P Params { get; set; }

        /// <summary>
        /// Replacing State moves the change handler from the old object to the new one, so only the
        /// current state raises ControlUpdated. Assigning the same instance still ends with exactly
        /// one subscription, and ControlUpdated fires with null args on every assignment.
        /// </summary>
        public S State {
            get => _state;
            set
            {
                if (_state != null)
                    _state.PropertyChanged -= State_PropertyChanged;
                SetProperty(ref _state, value);
                if (_state != null)
                    _state.PropertyChanged += State_PropertyChanged;
                OnUpdated(null);
            }
        }
    }
}
