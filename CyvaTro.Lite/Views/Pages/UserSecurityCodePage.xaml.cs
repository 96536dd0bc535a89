/*
 * Routes the Paste command into UserSecurityCodePageViewModel: the binding enables paste only
 * while the clipboard holds text, and executing it hands that text to HandlePastedCode on the
 * DataContext, while any clipboard or handler exception just yields false.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Security code page.
/// </summary>
[PageViewModel(typeof(UserSecurityCodePageViewModel))]
public partial class UserSecurityCodePage
{
    public UserSecurityCodePage()
    {
        InitializeComponent();

        // Binding on the page itself lets a Paste raised from the page or any element inside it
        // bubble up to these handlers.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, OnPasteExecuted, OnPasteCanExecute));
    }

    private void UserSecurityCodePage_Loaded(object sender, RoutedEventArgs e)
    {
        // Taking keyboard focus gives the routed Paste command a path through this page's
        // bindings.
        Focus();
        Keyboard.Focus(this);
    }

    private void OnPasteCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = CanPasteFromClipboard();
        e.Handled = true;
    }

    private void OnPasteExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        e.Handled = TryHandleClipboardPaste();
    }

    private bool CanPasteFromClipboard()
    {
        try
        {
            return Clipboard.ContainsText();
        }
        catch
        {
            return false;
        }
    }

    private bool TryHandleClipboardPaste()
    {
        if (DataContext is not UserSecurityCodePageViewModel viewModel)
        {
            return false;
        }

        try
        {
            // Checked again because the clipboard can change between the CanExecute query and
            // execution.
            if (!Clipboard.ContainsText())
            {
                return false;
            }

            viewModel.HandlePastedCode(Clipboard.GetText());
            return true;
        }
        catch
        {
            return false;
        }
    }
}
