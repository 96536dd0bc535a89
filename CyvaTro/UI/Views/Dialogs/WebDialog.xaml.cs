/*
 * Hosts a browser control that shows either the view model's Url or a file under the current
 * working directory. ViewModel is an MEF import that nothing here satisfies, so whoever creates
 * the dialog must set it before Navigate is called.
 */
using CyvaTro.UI.ViewModel;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Abstract;

namespace CyvaTro.UI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for WebDialog.xaml
    /// </summary>
    public partial class WebDialog
    {
        public WebDialog()
        {
            InitializeComponent();
        }

        [Import]
        public WebDialogViewModel ViewModel
        {
            get { return DataContext as WebDialogViewModel; }
            set { DataContext = value; }
        }

        public void Navigate()
        {
            this.webBrowser.Navigate(ViewModel.Url);
        }

        public void NavigateFile(string relativePath)
        {
            var baseDirectory = Directory.GetCurrentDirectory();

            this.webBrowser.Navigate(new Uri(String.Format(@"file:///" + baseDirectory + @"/" + relativePath, baseDirectory)));
        }
    }
}
