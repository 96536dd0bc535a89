using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

using System.ComponentModel;

namespace CyvaTro.Efts.Validation.RecordTypes.Type14
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
	/// <summary>
	/// Provides a representation of the fields of the SEG validation data set.
	/// </summary>
	public class SEG : FieldValidation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SEG" /> class.
		/// </summary>
		public SEG()
		{
			Field = "SEG";
			RecordType = RecordType.FingerprintsType14;
			RecordNumber = 21;
			Name = Efts.Type14_SEG_Name;
			Description = Efts.Type14_SEG_Description;
			// Columns are appended in a fixed order: FGN, LFT, RGT, TOP, BTM. Moving one changes
			// its position in the collection that Columns receives.
			ColumnValidationCollection columns = [];
			columns.Add(new FGN(this));
			columns.Add(new LFT(this));
			columns.Add(new RGT(this));
			columns.Add(new TOP(this));
			columns.Add(new BTM(this));
			Columns = columns;
		}

		/// <summary>
		/// Represents an instance of the columns of the BTM validation data set.
		/// </summary>
		public class BTM : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="SEG.BTM" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public BTM(FieldValidation parent) : base(parent, null)
			{
				Column = "BTM";
				Name = Efts.Type14_SEG_BTM_Name;
				CharType = "N";
				// One to four digits, so the largest value this length admits is 9999. LFT, RGT
				// and TOP use the same bound.
				Length = new MinMax(1, 4);
			}
		}

		/// <summary>
		/// Represents an instance of the columns of the FGN validation data set.
		/// </summary>
		public class FGN : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="SEG.FGN" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public FGN(FieldValidation parent) : base(parent, null)
			{
				Column = "FGN";
				Name = Efts.Type14_SEG_FGN_Name;
				CharType = "N";
				// Unlike the IQM FGN column, no allowable list is attached here, so any one- or
				// two-digit value meets these rules.
				Length = new MinMax(1, 2);
			}
		}

		/// <summary>
		/// Represents an instance of the columns of the LFT validation data set.
		/// </summary>
		public class LFT : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="SEG.LFT" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public LFT(FieldValidation parent) : base(parent, null)
			{
				Column = "LFT";
				Name = Efts.Type14_SEG_LFT_Name;
				CharType = "N";
				Length = new MinMax(1, 4);
			}
		}

		/// <summary>
		/// Represents an instance of the columns of the RGT validation data set.
		/// </summary>
		public class RGT : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="SEG.RGT" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public RGT(FieldValidation parent) : base(parent, null)
			{
				Column = "RGT";
				Name = Efts.Type14_SEG_RGT_Name;
				CharType = "N";
				Length = new MinMax(1, 4);
			}
		}

		/// <summary>
		/// Represents an instance of the columns of the TOP validation data set.
		/// </summary>
		public class TOP : ColumnValidation
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="SEG.TOP" /> class.
			/// </summary>
			/// <param name="parent">Parent Object</param>
			public TOP(FieldValidation parent) : base(parent, null)
			{
				Column = "TOP";
				Name = Efts.Type14_SEG_TOP_Name;
				CharType = "N";
				Length = new MinMax(1, 4);
			}
		}
	}
}
