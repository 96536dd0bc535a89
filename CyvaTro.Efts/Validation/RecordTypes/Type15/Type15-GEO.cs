/*
 * Describes the GEO field of palm records as fifteen columns. Each is a nested ColumnValidation
 * that sets its column code, a resource-backed name, a CharType code and a length range. The field
 * constructor creates one instance of every nested class, passes itself as parent, and adds them
 * in a fixed sequence. The field, not the columns, carries the Name and Description. No column
 * here defines allowable values, so each is constrained in this file only by character class,
 * special characters and length.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

public class GEO : FieldValidation
{
	public GEO()
	{
		Field = "GEO";
		RecordType = RecordType.Palms;
		RecordNumber = 998;
		Name = Properties.Efts.Type15_GEO_Name;
		Description = Properties.Efts.Type15_GEO_Description;

		// The Add sequence runs UTE, then the LT columns, the LG columns, ELE, GDC and the GC
		// columns, GRT, OSI and OCV. This differs from the alphabetical order in which the nested
		// classes are declared. A new column must therefore be added here, in the position it
		// should hold, as well as being declared.
		ColumnValidationCollection columns = new ColumnValidationCollection();
		columns.Add(new UTE(this));
		columns.Add(new LTD(this));
		columns.Add(new LTM(this));
		columns.Add(new LTS(this));
		columns.Add(new LGD(this));
		columns.Add(new LGM(this));
		columns.Add(new LGS(this));
		columns.Add(new ELE(this));
		columns.Add(new GDC(this));
		columns.Add(new GCM(this));
		columns.Add(new GCE(this));
		columns.Add(new GCN(this));
		columns.Add(new GRT(this));
		columns.Add(new OSI(this));
		columns.Add(new OCV(this));
		Columns = columns;
	}

	/// <summary>
	/// ELE, like LTD and LGD, allows 1 to 9 characters of class "NS" with "-" and "." as special
	/// characters. That is one more than the 8 allowed for LTM, LTS, LGM and LGS.
	/// </summary>
	public class ELE : ColumnValidation
	{
		public ELE(FieldValidation parent) : base(parent)
		{
			Column = "ELE";

			Name = Properties.Efts.Type15_GEO_ELE_Name;

			CharType = "NS";
			SpecialChars = "-.";
			Length = new MinMax(1, 9);
		}
	}

	public class GCE : ColumnValidation
	{
		public GCE(FieldValidation parent) : base(parent)
		{
			Column = "GCE";

			Name = Properties.Efts.Type15_GEO_GCE_Name;

			CharType = "N";
			Length = new MinMax(1, 6);
		}
	}

	public class GCM : ColumnValidation
	{
		public GCM(FieldValidation parent) : base(parent)
		{
			Column = "GCM";

			Name = Properties.Efts.Type15_GEO_GCM_Name;

			// GCM is the only GEO column with class "AS" and a 2 to 3 length, and it sets no
			// SpecialChars.
			CharType = "AS";
			Length = new MinMax(2, 3);
		}
	}

	public class GCN : ColumnValidation
	{
		public GCN(FieldValidation parent) : base(parent)
		{
			Column = "GCN";

			Name = Properties.Efts.Type15_GEO_GCN_Name;

			CharType = "N";
			Length = new MinMax(1, 6);
		}
	}

	public class GDC : ColumnValidation
	{
		public GDC(FieldValidation parent) : base(parent)
		{
			Column = "GDC";

			Name = Properties.Efts.Type15_GEO_GDC_Name;

			// GDC uses the same "-." special characters as the coordinate columns but needs at
			// least 3 characters, up to 6.
			CharType = "NS";
			SpecialChars = "-.";
			Length = new MinMax(3, 6);
		}
	}

	public class GRT : ColumnValidation
	{
		public GRT(FieldValidation parent) : base(parent)
		{
			Column = "GRT";

			Name = Properties.Efts.Type15_GEO_GRT_Name;

			// GRT, OSI and OCV take "ANS" text with upper bounds of 150, 10 and 126 characters.
			// These are the widest free-text columns in this field.
			CharType = "ANS";
			Length = new MinMax(1, 150);
		}
	}

	public class LGD : ColumnValidation
	{
		public LGD(FieldValidation parent) : base(parent)
		{
			Column = "LGD";

			Name = Properties.Efts.Type15_GEO_LGD_Name;

			CharType = "NS";
			SpecialChars = "-.";
			Length = new MinMax(1, 9);
		}
	}

	public class LGM : ColumnValidation
	{
		public LGM(FieldValidation parent) : base(parent)
		{
			Column = "LGM";

			Name = Properties.Efts.Type15_GEO_LGM_Name;

			CharType = "NS";
			SpecialChars = "-.";
			Length = new MinMax(1, 8);
		}
	}

	public class LGS : ColumnValidation
	{
		public LGS(FieldValidation parent) : base(parent)
		{
			Column = "LGS";

			Name = Properties.Efts.Type15_GEO_LGS_Name;

			CharType = "NS";
			SpecialChars = "-.";
			Length = new MinMax(1, 8);
		}
	}

	public class LTD : ColumnValidation
	{
		public LTD(FieldValidation parent) : base(parent)
		{
			Column = "LTD";

			Name = Properties.Efts.Type15_GEO_LTD_Name;

			CharType = "NS";
			SpecialChars = "-.";
			Length = new MinMax(1, 9);
		}
	}

	public class LTM : ColumnValidation
	{
		public LTM(FieldValidation parent) : base(parent)
		{
			Column = "LTM";

			Name = Properties.Efts.Type15_GEO_LTM_Name;

			CharType = "NS";
			SpecialChars = "-.";
			Length = new MinMax(1, 8);
		}
	}

	public class LTS : ColumnValidation
	{
		public LTS(FieldValidation parent) : base(parent)
		{
			Column = "LTS";

			Name = Properties.Efts.Type15_GEO_LTS_Name;

			CharType = "NS";
			SpecialChars = "-.";
			Length = new MinMax(1, 8);
		}
	}

	public class OSI : ColumnValidation
	{
		public OSI(FieldValidation parent) : base(parent)
		{
			Column = "OSI";

			Name = Properties.Efts.Type15_GEO_OSI_Name;

			CharType = "ANS";
			Length = new MinMax(1, 10);
		}
	}

	public class OCV : ColumnValidation
	{
		public OCV(FieldValidation parent) : base(parent)
		{
			Column = "OCV";

			Name = Properties.Efts.Type15_GEO_OCV_Name;

			CharType = "ANS";
			Length = new MinMax(1, 126);
		}
	}

	public class UTE : ColumnValidation
	{
		public UTE(FieldValidation parent) : base(parent)
		{
			Column = "UTE";

			Name = Properties.Efts.Type15_GEO_UTE_Name;

			// UTE is the only column with class "T", and its MinMax is built from a single value,
			// 15, rather than a range.
			CharType = "T";
			Length = new MinMax(15);
		}
	}
}
