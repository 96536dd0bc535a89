/*
 * Relays each step view's Loaded and Unloaded events to the ControlViewModel in its DataContext
 * and, after unloading, calls a hook that subclasses override.
 */
using CyvaTro.Lite.ViewModel.Core;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Steps.Controls
{
    /// <summary>
    /// MEF exports every subclass under the BaseStep contract as well.
    /// </summary>
    [System.ComponentModel.Composition.InheritedExport]
    public class BaseStep : UserControl
    {
        public BaseStep()
        {
            Loaded += BaseStep_Loaded;
            Unloaded += BaseStep_Unloaded;
        }

        /// <summary>
        /// Detaches both handlers on the control's dispatcher; any exception from the invoke is
        /// swallowed so the finalizer never throws.
        /// </summary>
        ~BaseStep()
        {
            try
            {
                Dispatcher.Invoke(() =>
                {
                    Loaded   -= BaseStep_Loaded;
                    Unloaded -= BaseStep_Unloaded;
                });
            }
            catch
            {
            }
        }

        private void BaseStep_Loaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is UserControl section)) return;
            if (!(section.DataContext is ControlViewModel context)) return;
            context.Loaded();
        }

        private void BaseStep_Unloaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is UserControl section)) return;
            // Without a ControlViewModel in DataContext this returns before PageUnloaded, so the
            // subclass hook is skipped as well.
            if (!(section.DataContext is ControlViewModel context)) return;
            context.Unloaded();

            PageUnloaded();
        }

        protected virtual void PageUnloaded()
        {
        }
    }
}
