/*
 * A plain modal with no additions, showing the base message, details and buttons.
 */
using CyvaTro.Lite.ViewModel.Core;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.ViewModel.Modals
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MessageModalViewModel : ModalViewModel
    {
        public MessageModalViewModel()
        {

        }
    }
}
