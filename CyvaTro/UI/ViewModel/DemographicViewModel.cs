/*
 * Drives a demographic data-entry page over a shared EftsFile. The base view model wraps the file
 * in per-aspect services (text, visibility, enabled state, masks, item lists), which bindings
 * index by field, row and column. It also re-evaluates the validation schema's conditional rules,
 * writing the results back into the column and field validation objects, and Refresh then raises
 * property changes so WPF re-reads them. OnImportsSatisfied must run first: it creates the
 * services, subscribes to the file's ValueChanged event and runs an initial Validate pass, and
 * OnDeactivated removes that subscription. The derived page seeds the location field, shows the
 * date of birth as month and day, and writes parsed license reader messages into the file while
 * the page is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.DriversLicense.Abstract;
using CyvaTro.DriversLicense.AAMVA;
using CyvaTro.DriversLicense.AAMVA.Enums;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Extensions;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Infrastructure;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.Services;
using Validation = CyvaTro.DriversLicense.AAMVA.Enums.Validation;

namespace CyvaTro.UI.ViewModel
{
    /// <summary>
    /// Every [Import] property must be set by composition before OnImportsSatisfied runs, since
    /// that method reads EftsFileInfo.EftsFile directly.
    /// </summary>
    public class DemographicBaseViewModel : ViewModelBase, IPartImportsSatisfiedNotification
    {
        [Import]
        public IEftsFileInfo EftsFileInfo { get; set; }

        [Import]
        public AdministrationSettings AdministrationSettings { get; set; }

        [Import]
        public IFileLocations FileLocations { get; set; }

        [Import]
        public ISchedulingEntityService SchedulingEntityService { get; set; }

        /// <summary>
        /// Null when EftsFileInfo is null; IsReadWrite, CreateBinding and the condition checks all
        /// dereference it, so they need the import present.
        /// </summary>
        public EftsFile EftsFile => EftsFileInfo?.EftsFile;
        public bool IsReadWrite => !EftsFile.IsReadOnly;
        public bool IsUpperCase => AdministrationSettings.IsUpperCase;
        /// <summary>
        /// True only for the two collector codes compared here; any other setting, including null,
        /// gives false.
        /// </summary>
        public bool ShowCollector =>
            AdministrationSettings.Collector == "AY" ||
            AdministrationSettings.Collector == "AN";
        public bool ShowClientId => AdministrationSettings.ShowClientId;
        public bool ShowEmployeeId => AdministrationSettings.ShowEmployeeId;
        public bool ShowDefaultedValues => AdministrationSettings.ShowDefaultedValues;
        /// <summary>
        /// True when the current enrollment's type is ArchivalEnrollmentType or derives from it.
        /// </summary>
        public bool CanArchive => EftsFileInfo.EnrollmentMode.EnrollmentType is ArchivalEnrollmentType;
        public VisibilityService Visibility { get; private set; }
        public EnabledService Enabled { get; private set; }
        public MaskService Mask { get; private set; }
        public ItemsSourceService ItemsSource { get; private set; }
        public TextService Text { get; private set; }

        /// <summary>
        /// The services are built before subscribing and validating, because Validate reads values
        /// through Text; validating last means the first render already reflects every conditional
        /// rule.
        /// </summary>
        public virtual void OnImportsSatisfied()
        {
            Visibility = new VisibilityService(EftsFileInfo.EftsFile);
            Enabled = new EnabledService(EftsFileInfo.EftsFile);
            Mask = new MaskService(EftsFileInfo.EftsFile);
            ItemsSource = new ItemsSourceService(EftsFileInfo.EftsFile.Validation);
            Text = new TextService(this, EftsFileInfo.EftsFile);
            EftsFileInfo.EftsFile.ValueChanged += RefreshValueChanged;
            Validate();
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();

            // Pairs with the subscription in OnImportsSatisfied, so a deactivated page no longer
            // refreshes on file changes.
            EftsFileInfo.EftsFile.ValueChanged -= RefreshValueChanged;
        }

        /// <summary>
        /// Only re-raises property changes; it does not re-run the conditional checks, which
        /// happens through RaiseApplicableProperties.
        /// </summary>
        private void RefreshValueChanged(object sender, ValueChangedEventArgs e)
        {
            Refresh(this);
        }

        public Binding CreateBinding(string field, string column)
        {
            return CreateBinding(field, column, 0);
        }

        /// <summary>
        /// The path indexes Text as field, row, column, so CreateBinding("f", "c", 2) binds
        /// Text[f,2,c]. TwoWay with the PropertyChanged trigger writes into the file on every
        /// keystroke.
        /// </summary>
        public Binding CreateBinding(string field, string column, int row)
        {
            var binding = new Binding
            {
                Path = new PropertyPath($"Text[{field},{row},{column}]"),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Mode = BindingMode.TwoWay,
                ValidatesOnDataErrors = true
            };


            // Rules are looked up by field and column only, so every row of a repeated field gets
            // the same functions; a column with no schema entry gets a binding without rules.
            var columnValidation = EftsFile.Validation[field, column];

            if (columnValidation is null) return binding;

            foreach (var columnValidationFunction in columnValidation.ValidationFunctions)
            {
                binding.ValidationRules.Add(new EftsValidationRule(columnValidationFunction));
            }

            return binding;
        }

        /// <summary>
        /// Raising changes for the service properties makes WPF re-read every binding path that
        /// goes through them, including the Text[...] paths from CreateBinding; the viewModel
        /// argument is not used here.
        /// </summary>
        protected virtual void Refresh(ViewModelBase viewModel)
        {
            // force a refresh of all properties
            OnPropertyChanged(nameof(Text));
            OnPropertyChanged(nameof(Visibility));
            OnPropertyChanged(nameof(Enabled));
            OnPropertyChanged(nameof(Mask));
            OnPropertyChanged(nameof(ItemsSource));
        }

        /// <summary>
        /// A missing table file yields an empty dictionary; a file with a repeated key makes
        /// ToDictionary throw ArgumentException.
        /// </summary>
        public Dictionary<string, string> GetDictionaryTable(string tableName)
        {
            var filePath = Path.Combine(FileLocations.TablesDirectory, tableName + ".xml");

            return (File.Exists(filePath)
                ? File.ReadAllText(filePath).DeserializeFromXml<KeyValuePair<string, string>[]>()
                : new KeyValuePair<string, string>[] { })
                .ToDictionary(entry => entry.Key, entry => entry.Value);
        }

        public async Task<Dictionary<string, string>> GetEntityTableAsync(string entityName)
        {
            return await SchedulingEntityService.GetListAsync(entityName);
        }

        /// <summary>
        /// Same file lookup as GetDictionaryTable but keeps only the keys in file order, so a
        /// repeated key appears twice instead of throwing.
        /// </summary>
        public List<string> GetListTable(string tableName)
        {
            var filePath = Path.Combine(FileLocations.TablesDirectory, tableName + ".xml");

            return (File.Exists(filePath)
                ? File.ReadAllText(filePath).DeserializeFromXml<KeyValuePair<string, string>[]>()
                : new KeyValuePair<string, string>[] { })
                .Select(x => x.Key).ToList();
        }

        public event EventHandler<ItemsSourceEventArgs> ItemsSourceUpdated;
        /// <summary>
        /// Raises ItemsSourceUpdated only when there is a subscriber, with this view model as
        /// sender.
        /// </summary>
        protected virtual void OnItemsSourceUpdated(ItemsSourceEventArgs e)
        {
            ItemsSourceUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// The base ignores the value; CallerMemberName fills propertyName with the calling
        /// member's name so overrides can tell which property is meant.
        /// </summary>
        public virtual void SetMnemonic(string value, [CallerMemberName] string propertyName = null)
        {

        }

        /// <summary>
        /// The base returns null for every property.
        /// </summary>
        public virtual string GetMnemonic([CallerMemberName] string propertyName = null)
        {
            return null;
        }

        /// <summary>
        /// Walks only the Demographics record type, but each RaiseApplicableProperties call
        /// re-evaluates every condition across all record types and refreshes. With n demographic
        /// columns the full set of checks therefore runs n times, and only the mask check depends
        /// on the column and value passed.
        /// </summary>
        public void Validate()
        {
            foreach (var childValidation in EftsFile.Validation.RecordTypeValidations)
            {
                switch (childValidation.RecordType)
                {
                    case RecordType.Demographics:
                        foreach (var fieldValidation in childValidation.FieldValidations)
                        {
                            foreach (var columnValidation in fieldValidation.Value.Columns)
                            {
                                var value = Text[fieldValidation.Key, columnValidation.Column];
                                RaiseApplicableProperties(value, new MnemonicInformation(fieldValidation.Key, columnValidation.Column));
                            }
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Every check writes its results into the shared validation objects before Refresh, so a
        /// single round of property changes publishes all of them.
        /// </summary>
        public void RaiseApplicableProperties(string value, MnemonicInformation sourceMnemonic)
        {
            CheckOccurrenceIfs();
            CheckVisibleIfs();
            CheckEnabledIfs();
            CheckMandatoryIfs();
            CheckMaskIfs(value, sourceMnemonic);

            Refresh(this);
        }

        /// <summary>
        /// Public wrapper over the protected OnPropertyChanged, for callers outside the class such
        /// as the TextService, which is handed this instance.
        /// </summary>
        public virtual void RaisePropertyChanged(string name)
        {
            OnPropertyChanged(name);
        }

        /// <summary>
        /// A true OccurrenceIf sets Minimum to 1, so the field needs at least one occurrence; false
        /// sets it to 0. Fields without a condition keep their Minimum.
        /// </summary>
        private void CheckOccurrenceIfs()
        {
            foreach (var fieldValidation in
                from fieldValidations in EftsFile.Validation.RecordTypeValidations.SelectMany(x => x.FieldValidations)
                select fieldValidations.Value into x
                where x.OccurrenceIf is not null
                select x)
            {
                if (fieldValidation.OccurrenceIf != null)
                    fieldValidation.Occurrences.Minimum = fieldValidation.OccurrenceIf() ? 1 : 0;
            }
        }

        /// <summary>
        /// The first pass applies column conditions. The second overwrites every column of a field
        /// that has its own condition with field AND column, so a false field condition hides all
        /// of its columns. Field true with column false gives hidden, and field false hides even
        /// columns without a condition. Swapping the passes would let column results override the
        /// field's.
        /// </summary>
        private void CheckVisibleIfs()
        {
            foreach (var columnValidation in
                     from columnValidations in EftsFile.Validation.RecordTypeValidations.SelectMany(x => x.FieldValidations).SelectMany(x => x.Value.Columns)
                     where columnValidations.VisibleIf is not null
                     select columnValidations)
            {
                columnValidation.Visibility = columnValidation.VisibleIf();
            }

            foreach (var fieldValidation in
                     from fieldValidations in EftsFile.Validation.RecordTypeValidations.SelectMany(x => x.FieldValidations)
                     select fieldValidations.Value into x
                     where x.VisibleIf is not null
                     select x)
            {
                foreach (var columnValidation in fieldValidation.Columns)
                {
                    if (columnValidation.VisibleIf != null)
                    {
                        columnValidation.Visibility = fieldValidation.VisibleIf() && columnValidation.VisibleIf();
                    }
                    else
                    {
                        columnValidation.Visibility = fieldValidation.VisibleIf();
                    }
                }
            }
        }

        /// <summary>
        /// Same two-pass rule as CheckVisibleIfs applied to Enabled: a field condition, when
        /// present, gates each column's own condition.
        /// </summary>
        private void CheckEnabledIfs()
        {
            foreach (var columnValidation in
                     from columnValidations in EftsFile.Validation.RecordTypeValidations.SelectMany(x => x.FieldValidations).SelectMany(x => x.Value.Columns)
                     where columnValidations.EnabledIf is not null
                     select columnValidations)
            {
                columnValidation.Enabled = columnValidation.EnabledIf();
            }

            foreach (var fieldValidation in
                     from fieldValidations in EftsFile.Validation.RecordTypeValidations.SelectMany(x => x.FieldValidations)
                     select fieldValidations.Value into x
                     where x.EnabledIf is not null
                     select x)
            {
                foreach (var columnValidation in fieldValidation.Columns)
                {
                    if (columnValidation.EnabledIf != null)
                        columnValidation.Enabled = fieldValidation.EnabledIf() && columnValidation.EnabledIf();
                    else
                    {
                        columnValidation.Enabled = fieldValidation.EnabledIf();
                    }
                }
            }
        }

        /// <summary>
        /// Only column-level MandatoryIf is applied; columns without one keep their current
        /// Mandatory value.
        /// </summary>
        private void CheckMandatoryIfs()
        {
            foreach (var columnValidation in
                     from columnValidations in EftsFile.Validation.RecordTypeValidations.SelectMany(x => x.FieldValidations).SelectMany(x => x.Value.Columns)
                     where columnValidations.MandatoryIf is not null
                     select columnValidations)
            {
                columnValidation.Mandatory = columnValidation.MandatoryIf();
            }
        }

        /// <summary>
        /// Only columns with a MaskIf comparer matching the source mnemonic are touched. Their mask
        /// is cleared, then set by each comparer that matches and whose Check accepts the value, so
        /// the last such comparer wins and none leaves it null. If comparers A and B both match and
        /// accept, B's mask is used.
        /// </summary>
        private void CheckMaskIfs(string value, MnemonicInformation sourceMnemonic)
        {
            foreach (var child in
                from childs in EftsFile.Validation.RecordTypeValidations.SelectMany(x => x.FieldValidations).SelectMany(x => x.Value.Columns)
                where childs.MaskIf?.Any(x => x.Matches(sourceMnemonic)) == true
                select childs)
            {
                child.Mask = null;
                foreach (var maskComparer in child.MaskIf)
                {
                    if (maskComparer.Matches(sourceMnemonic) && maskComparer.Check(value))
                    {
                        child.Mask = maskComparer.Mask;
                    }
                }
            }
        }

    }

    /// <summary>
    /// NonShared makes the container create a new instance for each import, so each page has its
    /// own reader handling and subscriptions.
    /// </summary>
    [Export(typeof(DemographicViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DemographicViewModel : DemographicBaseViewModel, IViewModelPage
    {
        [Import]
        public IDriversLicenseFactory DriversLicenseFactory { get; set; }

        [Import]
        public IUpdateEftService UpdateEftService { get; set; }

        [Import]
        public IDriversLicenseParser DriversLicenseParser { get; set; }

        private IDriversLicenseReader _driversLicenseReader;

        public virtual void Initialize()
        {
            InitializeDriversLicenseReader();
        }

        /// <summary>
        /// The base runs first so the services and ValueChanged subscription exist; then field
        /// Location at row 0, column 0 is overwritten with the administration setting on every
        /// import.
        /// </summary>
        public override void OnImportsSatisfied()
        {
            base.OnImportsSatisfied();
            EftsFile["Location", 0, 0] = AdministrationSettings.Location;
        }

        public virtual void Refresh()
        {
            Refresh(this);
        }

        protected override void Refresh(ViewModelBase viewModel)
        {
            base.Refresh(viewModel);
        }

        public string DOB
        {
            get
            {
                // Shows month and day only: a stored 19850314 gives "Mar 14"; a missing or
                // malformed value shows as null.
                if (!DateTime.TryParseExact(EftsFile["DOB", 0, 0], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                {
                    return null;
                }

                return date.ToString("MMM d", CultureInfo.InvariantCulture);
            }
            set
            {
                // The value shown is "MMM d": write it back in the file's form, keeping the year already there.
                if (DateTime.TryParseExact(value, "MMM d", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) &&
                    DateTime.TryParseExact(EftsFile["DOB", 0, 0], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dob))
                {
                    // Steps through the first of the month so the day never clamps. Stored
                    // 19850131 with "Feb 28" goes to 19850101, then plus one month to 19850201,
                    // then plus 27 days to 19850228. Calling AddMonths directly from Jan 31 would
                    // clamp the day before it is set.
                    value = dob.AddDays(1 - dob.Day).AddMonths(date.Month - dob.Month).AddDays(date.Day - 1).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                }

                // If either parse fails, the entered text is stored exactly as given.
                EftsFile["DOB", 0, 0] = value;
            }
        }

        /// <summary>
        /// The async void method returns to its caller at the first await. ReadDevice runs on a
        /// pool thread with the handler attached, and the continuation removes the handler once
        /// ReadDevice returns or throws, so messages are handled only during that read.
        /// </summary>
        private async void InitializeDriversLicenseReader()
        {
            _driversLicenseReader = DriversLicenseFactory.DriversLicenseReader;

            await Task.Run(() =>
            {
                    _driversLicenseReader.MessageReceived += DriversLicenseReaderOnMessageReceived;
                    _driversLicenseReader.ReadDevice();
                }).ContinueWith(x =>
                {
                    _driversLicenseReader.MessageReceived -= DriversLicenseReaderOnMessageReceived;
                });
        }


        private void DriversLicenseReaderOnMessageReceived(object sender, MessageEventArgs messageEventArgs)
        {
            // Each message is parsed at Validation.Standard and the resulting card is handed to
            // UpdateEftService, which writes it into the file.
            var idCard = DriversLicenseParser.Parse(messageEventArgs.Message, Validation.Standard);
            UpdateEftService.UpdateEftFile(idCard);
        }

        protected override void OnDeactivated()
        {
            // Null-conditional because the reader is assigned only once Initialize has run; the
            // reader is closed before the base removes the ValueChanged subscription.
            _driversLicenseReader?.CloseDevice();
            base.OnDeactivated();
        }

        /// <summary>
        /// Every page entry starts a new device read; leaving the page does nothing here, and the
        /// device is closed only on deactivation.
        /// </summary>
        public virtual void OnPageEnter(object parameter = null) { Initialize(); }
        public virtual void OnPageLeave() { }
    }
}
