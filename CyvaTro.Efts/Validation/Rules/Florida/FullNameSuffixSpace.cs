using System;
using System.Text.RegularExpressions;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Linq;

namespace CyvaTro.Efts.Validation.Rules.Florida
{
	/// <summary>
	/// Expects "LAST, FIRST MIDDLE SUFFIX" with whitespace after the comma, e.g. "SMITH-JONES, MARY
	/// ANN JR" gives Last SMITH-JONES, First MARY, Middle ANN, Suffix JR.
	/// </summary>
	public class FullNameSuffixSpace : FullNameSpace
	{
		public FullNameSuffixSpace(ColumnValidation columnValidation) : base(columnValidation)
		{
		}

		/// <inheritdoc />
		public override string Validate(object value)
		{
			// if we don't have to validate, bail
			if (value == null)
			{
				return null;
			}

			// if we don't have a string, bail
			if (value is not string text)
			{
				return ValidationMessage;
			}

			// if we don't have a valid text, bail
			var match = LastFirstMiddleSuffixRegex.Match(text);
			if (!match.Success)
			{
				return ValidationMessage;
			}

			// Parts are checked in the order first, last, middle, suffix, and only the first
			// failing message is returned.
			var errorMessages = ValidateFirstName(match.Groups["First"].Value);
			if (!string.IsNullOrEmpty(errorMessages))
			{
				return errorMessages;
			}

			errorMessages = ValidateLastName(match.Groups["Last"].Value);
			if (!string.IsNullOrEmpty(errorMessages))
			{
				return errorMessages;
			}

			errorMessages = ValidateMiddle(match.Groups["Middle"].Value);
			if (!string.IsNullOrEmpty(errorMessages))
			{
				return errorMessages;
			}

			errorMessages = ValidateSuffix(match.Groups["Suffix"].Value);
			if (!string.IsNullOrEmpty(errorMessages))
			{
				return errorMessages;
			}

			return null;
		}

		/// <summary>
		/// Additional Validation specific to the Suffix
		/// </summary>
		/// <param name="match">matched regex</param>
		/// <param name="value">value passed into validator</param>
		/// <returns>error message if failed, else null</returns>
		protected override string AdditionalValidation(Match match, object value)
		{
			// A suffix failure is returned before the base checks run, so it hides any base
			// message.
			var message = ValidateSuffix(match.Groups["Suffix"].Value);
			return !string.IsNullOrEmpty(message) ? message : base.AdditionalValidation(match, value);
		}

		/// <summary>
		/// Validate the firstname section of the full name
		/// </summary>
		/// <param name="text">first name as a string</param>
		/// <returns>returns null if valid value, else error message</returns>
		private static string ValidateFirstName(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}

			// Each name part is capped at 30 characters on its own, with hyphens counted.
			if (text.Length > 30)
			{
				return ValidationMessages.FirstNameTooLong;
			}

			// The pattern lets hyphens through, but a first name with any hyphen fails here.
			if (text.Any(c => c == '-')) 
			{
				return string.Format(ValidationMessages.AlphaValidation, "First name"); 
			}

			return null;
		}

		/// <summary>
		/// Validate the lastname section of the full name
		/// </summary>
		/// <param name="text">last name as a string</param>
		/// <returns>returns null if valid value, else error message</returns>
		private static string ValidateLastName(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}

			if (text.Length > 30)
			{
				return ValidationMessages.LastNameTooLong;
			}

			// One hyphen is allowed, e.g. SMITH-JONES; two or more fail.
			if (text.Count(c => c == '-') > 1) 
			{
				return ValidationMessages.LastNameHyphenLength; 
			}

			return null;
		}

		private static string ValidateMiddle(string text)
		{
			// Middle is optional in the pattern, so an empty group means there is nothing to
			// check.
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}

			if (text.Length > 30)
			{
				return ValidationMessages.MiddleNameTooLong;
			}

			if (text.Any(c => c == '-'))
			{
				return string.Format(ValidationMessages.AlphaValidation, "Middle name");
			}

			return null;
		}

		#region Overrides of FullNameSpace

		/// <summary>
		/// A new Regex is built on every access, and a match that runs past 100 ms throws
		/// RegexMatchTimeoutException.
		/// </summary>
		protected override Regex LastFirstMiddleSuffixRegex =>
			new(@"^(?<Last>[A-Za-z\-]+),\s+(?<First>[A-Za-z\-]+)\s?(?<Middle>[A-Za-z\-]+)?\s?(?<Suffix>[A-Za-z\-]+)?$", RegexOptions.Singleline, TimeSpan.FromMilliseconds(100));

		protected override string ValidationMessage => ValidationMessages.NAM_Format;

		#endregion
	}
}
