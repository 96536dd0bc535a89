/*
 * Handles a mouse click on a masked text box by moving the caret to the end of the text before the
 * first space. The move is queued, so it happens after the click has finished its own processing.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CyvaTro.UI.Views.UserControls.Toolkit;

namespace CyvaTro.UI.Themes
{
    partial class MaskedTextBoxRounded : ResourceDictionary
    {
        /// <summary>
        /// Called when user clicks on MaskedTextBox enforce a forced Caret Position  
        /// </summary>
        private void MaskedTextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is MaskedTextBox textBox)
            {
                // Takes the segment before the first space, so "12 __" gives 2. Text with no space
                // gives its whole trimmed length, and text starting with a space gives 0.
                var textEndIndex = textBox.Text.Split(' ')[0].Trim().Length;
                // BeginInvoke runs the assignment later on the dispatcher, not inside this
                // handler.
                Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(() =>
                {
                    textBox.CaretIndex = textEndIndex;
                }), DispatcherPriority.DataBind);
            }
        }
    }
}
