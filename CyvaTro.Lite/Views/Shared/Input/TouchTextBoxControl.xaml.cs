/*
 * A TextBox subclass that loads its markup and reports itself to UI automation through a plain
 * FrameworkElementAutomationPeer instead of a text-box peer.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Shared.Input
{
    public partial class TouchTextBoxControl : TextBox
    {
        public TouchTextBoxControl()
        {
            InitializeComponent();
        }


        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FrameworkElementAutomationPeer(this);
        }
    }
}
