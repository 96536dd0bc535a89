/*
 * Two rules that fail when this column's first value equals the first value of another column. The
 * other column is found through the file's validation, either as the first column of field type F
 * or as the column of type C. If either value is null the rule passes, and the failure message
 * names both columns.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;
using CyvaTro.Efts.Validations.ColumnValidations;

namespace CyvaTro.Efts.Validation.Rules.Comparers
{
	public class NotEquals<F> : ColumnValidationFunction
		where F : FieldValidation
	{
		public NotEquals(ColumnValidation _columnValidation) : base(_columnValidation)
		{
		}

		/// <inheritdoc />
		public override string Validate(object value)
		{
			// The value argument is not used; both values are read straight from the columns with
			// Get(0).
			var otherColumn = ColumnValidation.EftsFile.Validation.GetFirstColumn<F>();

			var text = ColumnValidation.Get(0);
			var otherText = otherColumn.Get(0);

			if (text is null || otherText is null)
			{
				return null;
			}

			// we are good if they don't equal
			if (text != otherText)
			{
				return null;
			}

			// equals, return the message
			return $"{ColumnValidation.Name} {Efts.Validation.Properties.Efts.Rule_NotEquals_CompareFailed} {otherColumn.Name}";
		}
	}

	public class NotEqualsColumn<C> : ColumnValidationFunction
		where C : ColumnValidation
	{
		public NotEqualsColumn(ColumnValidation _columnValidation) : base(_columnValidation)
		{
		}

		/// <inheritdoc />
		public override string Validate(object value)
		{
			// Same comparison as NotEquals, but the other column is looked up by its own column
			// type instead of by its field.
			var otherColumn = ColumnValidation.EftsFile.Validation.GetColumn<C>();

			var text = ColumnValidation.Get(0);
			var otherText = otherColumn.Get(0);

			if (text is null || otherText is null)
			{
				return null;
			}

			// we are good if they don't equal
			if (text != otherText)
			{
				return null;
			}

			// equals, return the message
			return $"{ColumnValidation.Name} {Efts.Validation.Properties.Efts.Rule_NotEquals_CompareFailed} {otherColumn.Name}";
		}
	}
}
