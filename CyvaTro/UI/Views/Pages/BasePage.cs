/*
 * Abstract base for pages. It hides navigation, shows the keyboard and has no options page unless
 * a subclass overrides them, and Dispose disposes the data context when that is disposable.
 */
using System;
using System.Windows.Controls;

namespace CyvaTro.UI.Views.Pages
{
    public abstract class BasePage : UserControl, IDisposable
    {
        public virtual bool ShowNavigation { get; set; }
        public virtual bool ShowKeyboard { get; set; } = true;
        public virtual string? OptionsPage => null;

        public virtual void Dispose()
        {
            (DataContext as IDisposable)?.Dispose();
        }
    }
}
