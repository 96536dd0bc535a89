/*
 * Code-behind that only loads the control's XAML markup when the control is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Shared.Fingerprint
{
    public partial class HandControl
    {
        public HandControl()
        {
            InitializeComponent();
        }
    }

}
