/*
 * Runs a loaded validation definition against an EFTS file and collects the error messages as
 * strings. GetErrors first initializes the validation with the file's parameters. It stops early
 * with a single message unless the file has exactly one transaction record, exactly one
 * demographic record and at least one record-type validation. Otherwise it runs field-level and
 * then column-level rules for each present record type, then the post-validation checks registered
 * in the constructor, then optional unknown-field warnings. All stages append to one shared list
 * that is cleared at the start of each call.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Standard;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Validation;
using System.Collections.Generic;
using System.Linq;

namespace CyvaTro.Efts.Serialization
{
    public class ErrorChecks
    {
        private readonly Validation _validation;
        /// <summary>
        /// Each check receives the whole file and its messages are appended after the record-type
        /// errors, in list order; callers can add more checks since the list is public.
        /// </summary>
        public List<Func<EftsFile, IEnumerable<string>>> PostValidationChecks { get; set; } = new();
        public ErrorChecks(Validation validation)
        {
            _validation = validation;
            PostValidationChecks.Add(FingerCount.Validate);
            PostValidationChecks.Add(PhotoCount.Validate);
            PostValidationChecks.Add(SignatureCount.Validate);
            PostValidationChecks.Add(TaxPayerIdentificationRule.Validate);
        }

		/// <summary>
		/// Shared across calls, so the array returned by GetErrors is a copy and the list itself is
		/// reset on the next call.
		/// </summary>
		private readonly List<string> _errors = new();

        public string[] GetErrors(EftsFile eftsFile)
        {
            _errors.Clear();
            // Runs before every check, including the early exits, so the validation is bound to
            // this file's parameters whatever the outcome.
            _validation.Initialize(eftsFile, eftsFile.Parameters);

            // Any count other than one, including zero or two, ends validation with only this
            // message.
            if (eftsFile.Transactions.Count != 1)
            {
                _errors.Add("There must be at least one transaction record");
                return _errors.ToArray();
            }

            if (eftsFile.Demographics.Count != 1)
            {
                _errors.Add("There must be at least one demographic record");
                return _errors.ToArray();
            }

            // With no record-type validations loaded, no later stage could report anything, so the
            // call returns here.
            if (!_validation.RecordTypeValidations.Any())
            {
                _errors.Add("A validation file was never loaded.");
                return _errors.ToArray();
            }

            GetRecordTypeErrors(eftsFile);

            foreach (var postValidationCheck in PostValidationChecks)
            {
                _errors.AddRange(postValidationCheck(eftsFile));
            }

            WarnUnknownFields(eftsFile);
            return _errors.ToArray();
        }

        /// <summary>
        /// For each record type present in the file, run the field and column validations of every <see cref="FieldValidation"/> and collect the errors.
        /// </summary>
        private void GetRecordTypeErrors(EftsFile eftsFile)
        {
            foreach (var recordTypeValidation in _validation.RecordTypeValidations)
            {
                // Record types absent from the file are skipped entirely, so none of their field
                // rules run.
                if (eftsFile[recordTypeValidation.RecordType.Value].Count > 0)
                {
                    foreach (var fieldValidation in recordTypeValidation.FieldValidations)
                    {
                        // A field validation with no mnemonic is reported under its dictionary
                        // key, and its rules are not run.
                        if (string.IsNullOrEmpty(fieldValidation.Value.Field))
                        {
                            _errors.Add(string.Format(ValidationMessages.IncorrectValidation, fieldValidation.Key));
                            continue;
                        }

                        switch (fieldValidation.Value.Field)
                        {
                            // Fields with these mnemonics are never validated here.
                            case "LEN":
                            case "CNT":
                                continue;

                            case "DAT":
                                // The record type is read from the field's parent validation, not
                                // from the loop variable; DAT is only checked for record types
                                // outside these four.
                                if (fieldValidation.Value.ParentValidation.RecordType is RecordType.FingerprintsType4 or RecordType.FingerprintsType7 or RecordType.Signature or RecordType.Photograph)
                                    continue;
                                GetSubfieldErrors(eftsFile, fieldValidation.Value);
                                break;

                            default:
                                GetSubfieldErrors(eftsFile, fieldValidation.Value);
                                break;
                        }
                    }
                }
            }
        }

        private void GetSubfieldErrors(EftsFile eftsFile, FieldValidation fieldValidation)
        {
            // Both field-level and column-level rules run once for every record of this type.
            foreach (var record in eftsFile[fieldValidation.ParentValidation.RecordType.Value])
            {
                GetFieldErrors(record, fieldValidation);
                GetColumnErrors(record, fieldValidation);
            }
        }

        /// <summary>
        /// Validation on the field containing subfields and the subfields as a whole
        /// </summary>
        /// <param name="record"></param>
        /// <param name="fieldValidation"></param>
        private void GetFieldErrors(IRecord record, FieldValidation fieldValidation)
        {
            // RecordNumber must be set or .Value throws; a missing field is still handed to the
            // field rules as is.
            var field = record.GetField(fieldValidation.RecordNumber.Value);
            var results = fieldValidation.Validate(field);
            if (results.Length == 0) { return; }
            _errors.AddRange(results);
        }

        /// <summary>
        /// Validation on the individual subfield value
        /// </summary>
        /// <param name="record"></param>
        /// <param name="fieldValidation"></param>
        private void GetColumnErrors(IRecord record, FieldValidation fieldValidation)
        {
            foreach (var columnValidation in fieldValidation.Columns)
            {
                // The field is fetched again for every column, and an absent field yields no
                // column errors.
                var field = record.GetField(fieldValidation.RecordNumber.Value);
                if (field == null) continue;
                foreach (var subField in field)
                {
                    // Columns that never received a position are skipped; FieldValidation numbers
                    // its columns 0, 1, 2 in list order when its Columns are set.
                    if (columnValidation.ColumnNumber == null) continue;
                    
                    // The column position picks the item inside each row, so the third column
                    // (ColumnNumber 2) reads index 2 of every subfield.
                    var val = subField[columnValidation.ColumnNumber.Value];
                    var errors = columnValidation.Validate(val);
                    if (errors.Length != 0)
                    {
                        _errors.AddRange(errors);
                    }
                }
            }
        }

        private void WarnUnknownFields(EftsFile eftsFile)
        {
            // Unknown-field warnings are produced only when the validation's WarnUnknownField flag
            // is on.
            if (!_validation.WarnUnknownField) return;

            foreach (var recordType in eftsFile)
            {
                foreach (var record in recordType.Value)
                {
                    if (!_validation.ContainsKey(record.RecordType))
                    {
                        // The D format prints the record type's numeric value rather than its
                        // name.
                        _errors.Add($"The record type {record.RecordType:D} is not allowed for transaction type {eftsFile.Transaction.TOT}.");
                    }
                    else
                    {
                        foreach (var field in record)
                        {
                            if (!Exists(record, field))
                            {
                                // The message gives the record type number, the field key and the
                                // field's value.
                                _errors.Add($"The {record.RecordType:D}.{field.Key} field is not allowed.\"{field.Value}\"");
                            }
                        }
                    }
                }
            }
        }

        private bool Exists(IRecord record, KeyValuePair<int, Field> field)
        {
            // A field counts as known when any field validation of its record type has the same
            // record number; validations whose RecordNumber is null never match.
            return _validation[record.RecordType].FieldValidations.Any(fieldValidation => fieldValidation.Value.RecordNumber == field.Key);
        }
    }
}
