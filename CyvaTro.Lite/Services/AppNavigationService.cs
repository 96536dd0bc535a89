/*
 * Keeps a static stack of visited pages and swaps the main window's active page view model to
 * match its top, disposing the outgoing page before initializing the incoming one. Entries for
 * frame types other than MainWindow are recorded in history but change nothing on screen. Modals
 * are configured through the same main window view model on the UI dispatcher. Only one modal can
 * be open at a time, tracked by App.ModalWindow, which CloseModal clears. Every method casts
 * App.StartWindow to MainWindow.
 */
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Models;
using CyvaTro.Lite.Models.Modals;
using CyvaTro.Lite.Views.Modals.Controls;
using CyvaTro.Lite.Views.Pages;
using CyvaTro.UI.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CyvaTro.Lite.Services
{
    /// <summary>
    /// A history entry: the key of a page view model in PageViewModelCollection and the frame that
    /// shows it.
    /// </summary>
    public class NavigationEntry
    {
        public string Name { get; set; }
        public FrameType FrameType { get; set; }
    }

    public static class AppNavigationService
    {
        /// <summary>
        /// The top of the stack is the current page; after Reset the bottom entry is the page
        /// passed to it.
        /// </summary>
        private static Stack<NavigationEntry> _history { get; set; } = new Stack<NavigationEntry>();

        /// <summary>
        /// Back never pops the last entry, so with a one-entry history this shows the same page
        /// again with a back transition; with an empty history, Peek throws
        /// InvalidOperationException.
        /// </summary>
        public static void NavigateBack()
        {
            Back();
            NavigateToPage(_history.Peek(), next: false);
        }
        public static void Navigate(NavigationEntry newPage)
        {
            Next(newPage);
            NavigateToPage(_history.Peek(), next: true);
        }

        public static void Navigate(string name)
        {
            Navigate(new NavigationEntry
            {
                Name = name,
                FrameType = FrameType.MainWindow
            });
        }

        /// <summary>
        /// ToArray lists a stack from the top down, so the last element is the bottom entry; it is
        /// shown without popping anything, leaving the history unchanged, and an empty history
        /// throws here.
        /// </summary>
        public static void Restart()
        {
            var mainWindow = (MainWindow)App.StartWindow;

            mainWindow.ViewModel.AppStore.Clear();

            NavigateToPage(_history.ToArray()[_history.Count-1], next: false);
        }

        /// <summary>
        /// Clearing first makes name the only entry and the new bottom that Back and Restart return
        /// to.
        /// </summary>
        public static void Reset(string name)
        {
            _history.Clear();
            Navigate(name);
        }

        /// <summary>
        /// Uses the MessageModalViewModel entry; without buttons, the modal shows a single Close
        /// button.
        /// </summary>
        public static bool? ShowModal(string message, List<ModalButton> buttons = null)
        {
            return ShowModal("MessageModalViewModel", message, buttons);
        }

        public static bool? ShowModal(string message, List<ModalButtonTypes> buttons, IEnumerable<string> details = null)
        {
            return ShowModal("MessageModalViewModel", message, buttons.Select(x => new ModalButton(x)).ToList(), details);
        }

        /// <summary>
        /// Runs synchronously on the UI dispatcher and returns the dialog result; it returns null
        /// without showing anything when App.ModalWindow is already set. The view model gets its
        /// buttons, message and Initialize call before the window is built, and the details are set
        /// after the DataContext is assigned.
        /// </summary>
        public static bool? ShowModal(string name, string message, List<ModalButton> buttons = null, IEnumerable<string> details = null)
        {
            bool? result = null;

            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                if (App.ModalWindow != null) return;

                var mainWindow = (MainWindow)App.StartWindow;

                mainWindow.ViewModel.ModalWindow.ActiveViewModel = mainWindow.ViewModel.ModalWindow.ModalViewModelCollection[name];
                mainWindow.ViewModel.ModalWindow.ActiveViewModel.ButtonTypes = buttons ?? new List<ModalButton>
                                                                                         {
                                                                                             new ModalButton(ModalButtonTypes.Close)
                                                                                         };
                mainWindow.ViewModel.ModalWindow.ActiveViewModel.Message = message;
                mainWindow.ViewModel.ModalWindow.ActiveViewModel.Initialize();

                App.ModalWindow = new ModalWindow()
                {
                    DataContext = mainWindow.ViewModel.ModalWindow.ActiveViewModel,
                    Owner = System.Windows.Application.Current?.MainWindow
                };

                mainWindow.ViewModel.ModalWindow.ActiveViewModel.SetDetails(details);

                // ShowDialog blocks until the window closes, so the caller waits for the user's
                // choice.
                result = App.ModalWindow.ShowDialog();
            });

            return result;
        }

        /// <summary>
        /// Expects an open modal; App.ModalWindow is cleared afterwards so the next ShowModal call
        /// is not skipped.
        /// </summary>
        public static void CloseModal()
        {
            var mainWindow = (MainWindow)App.StartWindow;

            mainWindow.ViewModel.ModalWindow.ActiveViewModel = null;
            App.ModalWindow.Close();
            App.ModalWindow = null;
        }

        /// <summary>
        /// Keeping at least one entry gives NavigateBack a page to peek.
        /// </summary>
        private static void Back()
        {
            if (_history.Count > 1) 
                _history.Pop();
        }

        private static void Next(NavigationEntry newPage)
        {
            _history.Push(newPage);
        }

        /// <summary>
        /// The same view model instance is taken from the collection each time, so navigating to
        /// the page already shown disposes it and then initializes it again.
        /// </summary>
        private static void NavigateToPage(NavigationEntry page, bool next = true)
        {
            var mainWindow = (MainWindow) App.StartWindow;

            if (page.FrameType == FrameType.MainWindow)
            {
                mainWindow.ViewModel.TransitionDirection = next ? TransitionDirection.Next : TransitionDirection.Back;

                mainWindow.ViewModel.ActiveViewModel.Dispose();
                mainWindow.ViewModel.ActiveViewModel = mainWindow.ViewModel.PageViewModelCollection[page.Name];
                mainWindow.ViewModel.ActiveViewModel.Initialize();
            }
        }
    }
}
