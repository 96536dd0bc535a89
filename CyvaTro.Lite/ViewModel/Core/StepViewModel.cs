/*
 * Represents one step of a multi-step flow that wraps a control view model picked by type from the
 * MEF exports. The parameterized constructor satisfies imports from the global container and
 * copies name, title and description. It then creates the matching control and subscribes to its
 * update and navigation events. Those events are raised again as StepUpdated and RequestNavigate,
 * with the step as sender. IsActive, Visited and ProgressPercentage raise change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CyvaTro.Lite.Abstract.Attributes;
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Concrete.Events;
using CyvaTro.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;


namespace CyvaTro.Lite.ViewModel.Core
{
    /// <summary>
    /// NonShared gives each import its own StepViewModel.
    /// </summary>
    [Export(typeof(IStepViewModel))]
    [Export(typeof(StepViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class StepViewModel : ObservableObject, IStepViewModel
    {
        /// <summary>
        /// Leaves Control and the other fields null; only the parameterized constructor builds a
        /// control.
        /// </summary>
        public StepViewModel()
        {
            // Do nothing
        }

        [ImportMany(typeof(IControlViewModel))]
        public IEnumerable<ExportFactory<IControlViewModel, IControlTypeMetadata>> ControlExportFactory { get; set; }

        public StepViewModel(StepParameters param)
        {
            try
            {
                // If MEF.Container is null, ControlExportFactory stays null and the First call
                // below throws ArgumentNullException.
                var container = MEF.Container;
                if (container is not null)
                {
                    container.SatisfyImportsOnce(this);
                }
            }
            catch (Exception)
            {
                throw;
            }

            Name = param.Name;
            // Falls back to Name when Title is null, e.g. Name "Photo" with Title null gives Title
            // "Photo".
            Title = param.Title ?? param.Name;
            Description = param.Description;

            // First throws InvalidOperationException when no export's metadata Type equals the
            // requested control type.
            var controlExportFactory = ControlExportFactory.First(x => (x.Metadata.Type == param.ControlParameters.Type));
            // CreateExport makes a new control instance, and the cast throws InvalidCastException
            // if that instance is not a ControlViewModel.
            Control = (ControlViewModel) controlExportFactory?.CreateExport().Value;
            Control.ControlUpdated += OnControlUpdated;
            Control.RequestNavigate += OnRequestNavigate;
            Control.AutoNext = param.ControlParameters.AutoNext;
            Control.HelpContent = param.ControlParameters.HelpContent;
        }

        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }

        public ControlViewModel Control { get; set; }

        private bool _isActive;
        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value);
        }

        public event EventHandler StepUpdated;
        /// <summary>
        /// Passes the control's event args on unchanged, with this step as the sender.
        /// </summary>
        public void OnControlUpdated(object sender, EventArgs e)
        {
            StepUpdated?.Invoke(this, e);
        }

        private bool _visited;
        public bool Visited
        {
            get => _visited;
            set => SetProperty(ref _visited, value);
        }
        private double _progressPercentage;
        public double ProgressPercentage
        {
            get => _progressPercentage;
            set => SetProperty(ref _progressPercentage, value);
        }

        public event EventHandler<ServiceNavigationEventArgs> RequestNavigate;
        /// <summary>
        /// Passes the control's navigation request on unchanged, with this step as the sender, so
        /// listeners know which step asked.
        /// </summary>
        public void OnRequestNavigate(object sender, ServiceNavigationEventArgs e)
        {
            RequestNavigate?.Invoke(this, e);
        }
    }

    /// <summary>
    /// ControlParameters must be set, because its Type selects the control export and its AutoNext
    /// and HelpContent are copied onto the control.
    /// </summary>
    public class StepParameters
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }

        public IControlParameters ControlParameters { get; set; }
    }
}
