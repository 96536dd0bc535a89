/*
 * Warning prompt whose view model calls back into the window through Yes, No and Cancel actions.
 * Yes and No set DialogResult, which closes a window shown with ShowDialog. Cancel closes without
 * setting it, so ShowDialog reports false as for No. Canceled is what tells the two apart. Message
 * reads and writes through the view model.
 */
using CyvaTro.UI.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.UI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for WarningsDialog.xaml
    /// </summary>
    public partial class WarningsDialog
    {
        public WarningsDialog()
        {
            InitializeComponent();
            ViewModel = new WarningsViewModel
            {
                YesAction = () =>
                {
                    DialogResult = true;
                },
                NoAction = () =>
                {
                    DialogResult = false;
                },
                CancelAction = () =>
                {
                    ViewModel.Canceled = true;
                    this.Close();
                }
            };
        }

        public string Message
        {
            set
            {
                ViewModel.Message = value;
            }
            get
            {
                return ViewModel.Message;
            }
        }

        internal WarningsViewModel ViewModel
        {
            get { return DataContext as WarningsViewModel; }
            set { DataContext = value; }
        }
    }
}
