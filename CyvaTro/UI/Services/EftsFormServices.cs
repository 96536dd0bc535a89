using System.Collections.Generic;
using System.Windows;
using CyvaTro.Efts;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.UI.Services
{
    /// <summary>
    /// Binding source for the EFTS values of the demographic forms: <c>Text[field,row,column]</c>.
    /// </summary>
    public class TextService
    {
        private readonly DemographicBaseViewModel _viewModel;
        private readonly EftsFile _eftsFile;

        public TextService(DemographicBaseViewModel viewModel, EftsFile eftsFile)
        {
            _viewModel = viewModel;
            _eftsFile = eftsFile;
        }

        /// <summary>
        /// A write first stores the value and then re-evaluates every conditional rule, so
        /// dependent visibility, enablement and masks follow the new value.
        /// </summary>
        public string this[string field, int row, string column]
        {
            get => _eftsFile[field, row, column];
            set
            {
                _eftsFile[field, row, column] = value;
                _viewModel.RaiseApplicableProperties(value, new MnemonicInformation(field, column));
            }
        }

        /// <summary>
        /// Read-only shortcut to row 0. Binding through it cannot write values back.
        /// </summary>
        public string this[string field, string column] => this[field, 0, column];
    }

    /// <summary>
    /// Binding source for <c>Visibility[field,column]</c> from the column's validation.
    /// </summary>
    public class VisibilityService
    {
        private readonly EftsFile _eftsFile;

        public VisibilityService(EftsFile eftsFile)
        {
            _eftsFile = eftsFile;
        }

        /// <summary>
        /// Only an explicit false collapses the column. A column with no validation, or no
        /// Visibility value, stays visible.
        /// </summary>
        public Visibility this[string field, string column] =>
            _eftsFile.Validation[field, column]?.Visibility == false ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>
    /// Binding source for <c>Enabled[field,column]</c> from the column's validation.
    /// </summary>
    public class EnabledService
    {
        private readonly EftsFile _eftsFile;

        public EnabledService(EftsFile eftsFile)
        {
            _eftsFile = eftsFile;
        }

        /// <summary>
        /// A column with no validation, or no Enabled value, counts as enabled. Only an explicit
        /// false disables it.
        /// </summary>
        public bool this[string field, string column] => _eftsFile.Validation[field, column]?.Enabled != false;
    }

    /// <summary>
    /// Binding source for <c>Mask[field,column]</c> from the column's validation.
    /// </summary>
    public class MaskService
    {
        private readonly EftsFile _eftsFile;

        public MaskService(EftsFile eftsFile)
        {
            _eftsFile = eftsFile;
        }

        /// <summary>
        /// Null when the column has no validation, which means no input mask is applied.
        /// </summary>
        public string this[string field, string column] => _eftsFile.Validation[field, column]?.Mask;
    }

    /// <summary>
    /// Binding source for <c>ItemsSource[field,column]</c>: the column's allowable values.
    /// </summary>
    public class ItemsSourceService
    {
        /// <summary>
        /// Holds the Validation object given at creation. It does not follow later changes made
        /// through the file.
        /// </summary>
        private readonly Validation _validation;

        public ItemsSourceService(Validation validation)
        {
            _validation = validation;
        }

        /// <summary>
        /// Null when the column has no validation or no value list. Keys and display texts come as
        /// a dictionary.
        /// </summary>
        public Dictionary<string, string> this[string field, string column] => _validation[field, column]?.Values?.ItemsSource;
    }
}
