/*
 * Adds static layout settings and per-instance help and loading state to every component view
 * model. Orientation, IsScaled, ScaleX and ScaleY live in static fields, so one assignment changes
 * them for all instances at once. Each of these setters raises its own static event with a null
 * sender. Help text, help font size and the loading flag are ordinary per-instance properties that
 * notify through SetProperty.
 */
using CyvaTro.Lite.Abstract.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.ViewModel.Core
{
    public abstract class ComponentViewModel : BaseViewModel, IComponentViewModel
    {
        private static Orientation _orientation;
        private static bool _isScaled;
        private static double _scaleX;
        private static double _scaleY;

        public static event EventHandler<PropertyChangedEventArgs> OrientationChanged;
        public static Orientation Orientation
        {
            get => _orientation;
            set
            {
                _orientation = value;
                // The event is raised on every assignment, even when the value is unchanged,
                // because the setter does no comparison; the other three static setters behave the
                // same way.
                OrientationChanged?.Invoke(null, new PropertyChangedEventArgs("Orientation"));
            }
        }

        public static event EventHandler<PropertyChangedEventArgs> IsScaledChanged;
        public static bool IsScaled
        {
            get => _isScaled;
            set
            {
                _isScaled = value;
                IsScaledChanged?.Invoke(null, new PropertyChangedEventArgs("IsScaled"));
            }
        }

        public static event EventHandler<PropertyChangedEventArgs> ScaleXChanged;
        public static double ScaleX
        {
            get => _scaleX;
            set
            {
                _scaleX = value;
                ScaleXChanged?.Invoke(null, new PropertyChangedEventArgs("ScaleX"));
            }
        }

        public static event EventHandler<PropertyChangedEventArgs> ScaleYChanged;
        public static double ScaleY
        {
            get => _scaleY;
            set
            {
                _scaleY = value;
                ScaleYChanged?.Invoke(null, new PropertyChangedEventArgs("ScaleY"));
            }
        }

        /// <summary>
        /// The help font size is 34 until a derived class or a binding sets it.
        /// </summary>
        private double _helpFontSize = 34;
        public double HelpFontSize
        {
            get => _helpFontSize;
            set => SetProperty(ref _helpFontSize, value);
        }

        private string _helpContent;
        public string HelpContent
        {
            get { return _helpContent; }
            set { SetProperty(ref _helpContent, value); }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }
    }
}
