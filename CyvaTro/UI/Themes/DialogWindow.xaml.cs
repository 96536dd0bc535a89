using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CyvaTro.UI.Helpers;

namespace CyvaTro.UI.Themes
{
    public partial class DialogWindow : ResourceDictionary
    {
        /// <summary>
        /// Called when the title bar is dragged using the mouse.
        /// </summary>
        private void DialogWindow_Drag(object sender, MouseButtonEventArgs e)
        {
            // The handler is attached from a template, so the sender is an element inside the
            // dialog, not the Window itself.
            UIElement from = sender as UIElement;
            if (from != null)
            {
                Window window = VisualHelpers.FindAncestor<Window>(from);
                // DragMove only works while the left mouse button is held, so it has to run from
                // this button-down handler.
                window.DragMove();
            }
        }

        /// <summary>
        /// Called when the window is loaded.
        /// The windows content containing element needs to have the resources as those in this dictionary
        /// </summary>
        private void DialogWindow_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement tmpWindow = sender as FrameworkElement;
            if (tmpWindow != null)
            {
                ContentPresenter tmpContentPresenter = tmpWindow.FindName("PART_Content") as ContentPresenter;
                //Copy resources to content for binding
                if (tmpContentPresenter != null)
                {
                    FrameworkElement tmpContentElement = tmpContentPresenter.Content as FrameworkElement;
                    if (tmpContentElement != null)
                    {
                        // This replaces the content's own Resources dictionary rather than merging
                        // into it.
                        tmpContentElement.Resources = tmpContentPresenter.Resources;
                    }
                }
            }
        }

    }
}
