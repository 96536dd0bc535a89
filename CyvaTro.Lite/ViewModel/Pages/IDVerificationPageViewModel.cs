/*
 * Drives an ID-document checklist page. On Initialize it fills two lists of unchecked items from
 * the allowable values of the DOC1 and DOC2 validation fields of the loaded EFTS file, and listens
 * for CheckListUpdatedMessage so it can recompute IsValid. The view switches between the two lists
 * through ToggleListClickedCommand. NextClickedCommand writes the names of checked items into the
 * Demographics record's DOC1 and DOC2 fields before navigating on, and Dispose unregisters the
 * listener so a disposed page no longer reacts.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.ViewModel.Core;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.ComponentModel.Composition;

using CyvaTro.Lite.Services;
using CyvaTro.UI.Messages;
using CyvaTro.UI.Model.Controls;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(IDVerificationPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class IDVerificationPageViewModel : PageViewModel
    {
        /// <summary>
        /// These are the Demographics field names that SaveVerificationList appends to; they match
        /// the DOC1 and DOC2 validation types that LoadVerificationList reads from.
        /// </summary>
        private const string PrimaryDocFieldName = "DOC1";
        private const string SecondaryDocFieldName = "DOC2";

        private bool _isValid;
        private bool _isPrimary;
        private string _name;

        private ICommand _backClickedCommand;
        private ICommand _nextClickedCommand;
        private ICommand _toggleListClickedCommand;

        private ObservableCollection<CheckListItem> _primaryItems = new ObservableCollection<CheckListItem>();
        private ObservableCollection<CheckListItem> _secondaryItems = new ObservableCollection<CheckListItem>();

        [Import]
        private IAppStore AppStore { get; set; }

        public override void Initialize()
        {
            IsValid = false;
            IsPrimary = true;
            // With no pre-enrollment summary in the store, the null-conditional leaves Name null
            // instead of throwing.
            Name = AppStore.PreEnrollmentDataSummary?.GetApplicantName();

            // Registered before the lists are loaded; every CheckListUpdatedMessage, from any
            // sender, recomputes IsValid from the current check states.
            WeakReferenceMessenger.Default.Register<CheckListUpdatedMessage>(this, (o,e) => { UpdateIsValid(); });
            LoadVerificationList();

            base.Initialize();
        }

        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        public bool IsPrimary
        {
            get => _isPrimary;
            set
            {
                SetProperty(ref _isPrimary, value);
                // ListName is computed from IsPrimary, so its change has to be raised here for
                // bindings to refresh.
                OnPropertyChanged(nameof(ListName));
            }
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        /// <summary>
        /// Names the list opposite to the one IsPrimary selects, e.g. "Secondary List" while the
        /// primary list is chosen.
        /// </summary>
        public string ListName => IsPrimary ? "Secondary List" : "Primary List";

        public ObservableCollection<CheckListItem> PrimaryItems
        {
            get => _primaryItems;
            set => SetProperty(ref _primaryItems, value);
        }

        public ObservableCollection<CheckListItem> SecondaryItems
        {
            get => _secondaryItems;
            set => SetProperty(ref _secondaryItems, value);
        }

        public ICommand BackClickedCommand => _backClickedCommand ?? (_backClickedCommand = new RelayCommand(() =>
        {
            AppNavigationService.NavigateBack();
        }));

        public ICommand NextClickedCommand => _nextClickedCommand ?? (_nextClickedCommand = new RelayCommand(() =>
        {
            SaveVerificationList();
            AppNavigationService.Navigate(nameof(ServicePageViewModel));
        }));

        public ICommand ToggleListClickedCommand => _toggleListClickedCommand ?? (_toggleListClickedCommand = new RelayCommand(() =>
        {
            IsPrimary = !IsPrimary;
        }));

        private void UpdateIsValid()
        {
            // The page is valid when at least one primary document or at least two secondary
            // documents are checked; e.g. one secondary alone gives false, and two give true.
            IsValid = PrimaryItems.Any(x => x.IsChecked) ||
                      SecondaryItems.Count(x => x.IsChecked) >= 2;
        }

        private void LoadVerificationList()
        {
            // Clearing first means a repeated load replaces the items instead of duplicating them;
            // the key of each allowable value becomes one unchecked item.
            PrimaryItems.Clear();
            AppStore.ServiceStore.EftsFileInfo.EftsFile.Validation.GetFirstColumn<Efts.Validation.RecordTypes.Type02.CyvaTro.DOC1>().Values.AllowableValueCollection.ForEach(x =>
            {
                PrimaryItems.Add(new CheckListItem {Name = x.Key});
            });

            SecondaryItems.Clear();
            AppStore.ServiceStore.EftsFileInfo.EftsFile.Validation.GetFirstColumn<Efts.Validation.RecordTypes.Type02.CyvaTro.DOC2>().Values.AllowableValueCollection.ForEach(x =>
            {
                SecondaryItems.Add(new CheckListItem {Name = x.Key});
            });
        }

        private void SaveVerificationList()
        {
            // Checked names are appended with Add, one call per name, to the field's existing
            // values; unchecked items add nothing.
            PrimaryItems.Where(x => x.IsChecked).Select(x => x.Name).ToList().ForEach(AppStore.ServiceStore.EftsFileInfo.EftsFile[RecordType.Demographics, PrimaryDocFieldName].Add);
            SecondaryItems.Where(x => x.IsChecked).Select(x => x.Name).ToList().ForEach(AppStore.ServiceStore.EftsFileInfo.EftsFile[RecordType.Demographics, SecondaryDocFieldName].Add);
        }

        public override void Dispose()
        {
            WeakReferenceMessenger.Default.Unregister<CheckListUpdatedMessage>(this);
            base.Dispose();
        }
    }
}
