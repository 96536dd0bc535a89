using CyvaTro.Efts.Serialization;

namespace CyvaTro.UI.Model
{
    /// <summary>
    /// The enabled and mandatory state of an EFTS form control, read from its column validation.
    /// </summary>
    public class EftsControlProperties
    {
        public EftsControlProperties(Validation validation, string field, string column)
        {
            // A missing validation or column leaves the control enabled and not mandatory; only an
            // explicit false disables it.
            var columnValidation = validation?[field, column];
            IsEnabled = columnValidation?.Enabled != false;
            IsMandatory = columnValidation?.Mandatory == true;
        }

        public bool IsEnabled { get; }

        public bool IsMandatory { get; }
    }
}
