/*
 * Holds the state that drives the modal host: whether a modal is shown and which modal view model
 * is active. ModalContainerTemplateSelector picks the view for the active modal from a static map
 * keyed by the modal's exact runtime type. Because that map is static, templates registered in it
 * are shared by every host.
 */
using CyvaTro.Lite.ViewModel.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;

namespace CyvaTro.Lite.ViewModel.Modals.Controls
{
    [Export(typeof(ModalWindowViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ModalWindowViewModel : BaseViewModel
    {
        private bool _showModal;
        private ModalViewModel _activeViewModel;

        public IDictionary<string, ModalViewModel> ModalViewModelCollection { get; set; } = new Dictionary<string, ModalViewModel>();
        public static IDictionary<Type, DataTemplate> ModalDataTemplateCollection { get; set; } = new Dictionary<Type, DataTemplate>();

        public ModalWindowViewModel()
        {

        }

        public bool ShowModal
        {
            get { return _showModal; }
            set { SetProperty(ref _showModal, value); }
        }
        public ModalViewModel ActiveViewModel
        {
            get { return _activeViewModel; }
            set { SetProperty(ref _activeViewModel, value); }
        }
    }

    public class ModalContainerTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            if (item is ModalViewModel)
            {
                // The lookup is by exact type, so a subclass needs its own entry, and an
                // unregistered modal type makes the indexer throw KeyNotFoundException.
                return ModalWindowViewModel.ModalDataTemplateCollection[item.GetType()];
            }

            return base.SelectTemplate(item, container);
        }
    }
}
