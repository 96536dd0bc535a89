/*
 * Code-behind for a user control whose layout comes entirely from its markup; the constructor only
 * loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Shared.Input
{
    /// <summary>
    /// Interaction logic for CountryPhoneCodeControl.xaml
    /// </summary>
    public partial class CountryPhoneCodeControl : UserControl
    {
        public CountryPhoneCodeControl()
        {
            InitializeComponent();
        }
    }
}
