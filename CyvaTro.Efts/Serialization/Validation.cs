/*
 * Holds the record-type, field and column rules for an EFTS file and finds them by record type,
 * mnemonic, record number or column. It also offers accessors for common demographic and
 * transaction values. After deserialization, Initialize binds the file, initializes each field and
 * column rule, and subscribes each rule to the rules its subscription types name. The file
 * accessors need Initialize to have set EftsFile first. GetErrors passes these rules and any extra
 * whole-file checks to a new ErrorChecks. The virtual getters and setters read and write fixed
 * mnemonics or field numbers through the EftsFile indexers, and subclasses can override them.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Services;
using CyvaTro.Efts.Standard;
using CyvaTro.Efts.Validations;
using CyvaTro.Efts.Validations.FieldValidations;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Serialization
{
    [DebuggerDisplay("File: {Description}")]
    public class Validation
    {
        /// <summary>
        /// Set only by Initialize in this class. Every accessor below that reads or writes the file
        /// dereferences it.
        /// </summary>
        public EftsFile EftsFile { get; private set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("warnUnknownField")]
        public bool WarnUnknownField { get; set; }

        [JsonPropertyName("subDirectories")]
        public string[] SubDirectories { get; set; }

        [JsonPropertyName("countFingers")]
        public bool CountFingers { get; set; }

        [JsonPropertyName("useAnnotationDialog")]
        public bool UseAnnotationDialog { get; set; }

        /// <summary>
        /// Starts as an empty collection, so IsEmpty and the lookups still work when no
        /// "recordTypes" entry is loaded.
        /// </summary>
        [JsonPropertyName("recordTypes")]
        public RecordTypeValidationCollection RecordTypeValidations { get; set; } = new RecordTypeValidationCollection();

        /// <summary>
        /// Each function returns messages for a whole file. GetErrors appends all of them to the
        /// ErrorChecks it builds.
        /// </summary>
        public List<Func<EftsFile, IEnumerable<string>>> PostValidationChecks { get; set; } = new List<Func<EftsFile, IEnumerable<string>>>();

        public bool IsEmpty => RecordTypeValidations.Count == 0;

        public string ConfigurationFolder { get; set; }

        /// <summary>
        /// Returns null when no entry has the record type. SingleOrDefault throws if two entries
        /// share it.
        /// </summary>
        public RecordTypeValidation this[RecordType recordType] => RecordTypeValidations?.SingleOrDefault(x => x.RecordType == recordType);

        public bool ContainsKey(RecordType recordType) => this[recordType] != null;

        /// <summary>
        /// Looks in Demographics first, so a mnemonic defined there wins over the same mnemonic in
        /// another record type. Otherwise it returns the first match in collection order. A null or
        /// empty mnemonic gives null.
        /// </summary>
        public FieldValidation this[string mnemonic]
        {
            get
            {
                if (string.IsNullOrEmpty(mnemonic)) return null;
                if (RecordTypeValidations.Exists(x => x.RecordType == RecordType.Demographics && x.FieldValidations.ContainsKey(mnemonic)))
                {
                    return RecordTypeValidations[RecordType.Demographics].FieldValidations[mnemonic];
                }
                foreach (var rt in RecordTypeValidations)
                {
                    var fld = rt.FieldValidations[mnemonic];
                    if (fld != null) return fld;
                }
                return null;
            }
        }

        public FieldValidation this[RecordType recordType, int recordNumber] => this[recordType]?.FieldValidations[recordNumber];
        public FieldValidation this[RecordType recordType, string mnemonic] => this[recordType]?.FieldValidations[mnemonic];

        /// <summary>
        /// Returns the first column, in record-type order, whose field and column mnemonics match.
        /// Unlike the mnemonic indexer, Demographics gets no priority here.
        /// </summary>
        public ColumnValidation this[string field, string column]
        {
            get
            {
                if (string.IsNullOrEmpty(field)) return null;
                foreach (var rt in RecordTypeValidations)
                {
                    var col = rt.FieldValidations[field, column];
                    if (col != null) return col;
                }
                return null;
            }
        }
        public ColumnValidation this[RecordType recordType, string mnemonic, string subFieldMnemonic] => this[recordType]?.FieldValidations[mnemonic, subFieldMnemonic];
        /// <summary>
        /// Returns null if the record type is missing or has no field with that record number. The
        /// column number is passed to Columns unchanged.
        /// </summary>
        public ColumnValidation this[RecordType recordType, int recordNumber, int columnNumber] => this[recordType]?.FieldValidations[recordNumber]?.Columns[columnNumber];

        /// <summary>
        /// Call this after the rules are loaded. Lookups search the loaded collections, not
        /// initialized state, so a subscription can point at a rule that is initialized later in
        /// the loop. If a subscription resolves to nothing, the null checks skip it.
        /// </summary>
        public void Initialize(EftsFile eftsFile, object parameters)
        {
            EftsFile = eftsFile;
            eftsFile.Annotations?.Initialize();
            foreach (var rt in RecordTypeValidations)
            {
                foreach (var field in rt.FieldValidations.Select(field => field.Value))
                {
                    field.BaseInitialize(eftsFile, parameters);
                    foreach (var sub in field.Subscriptions.Select(sub => sub.Key))
                    {
                        // A field type is looked up by its simple type name used as a mnemonic,
                        // and this field subscribes to that field's first column.
                        if (sub.IsSubclassOf(typeof(FieldValidation)))
                        {
                            this[sub.Name]?.FirstColumn.AddSubscriber(field);
                        }
                        else if (sub.IsSubclassOf(typeof(ColumnValidation)))
                        {
                            // A column type is treated as nested in its field type. For a full
                            // name like "Ns.Outer+Inner", the last dot segment "Outer+Inner"
                            // splits into field "Outer" and column "Inner".
                            var parts = sub.FullName?.Split('.').Last().Split('+');
                            if (parts is { Length: >= 2 }) this[parts[0], parts[1]]?.AddSubscriber(field);
                        }
                    }

                    // Columns are wired after the field's own subscriptions.
                    InitializeColumns(eftsFile, parameters, field);
                }
            }
        }

        /// <summary>
        /// Uses the same subscription resolution as Initialize, but registers each column as the
        /// subscriber, so a column can follow another field or column.
        /// </summary>
        private void InitializeColumns(EftsFile eftsFile, object parameters, FieldValidation field)
        {
            foreach (var col in field.Columns)
            {
                col.BaseInitialize(eftsFile, parameters);
                foreach (var sub in col.Subscriptions.Select(sub => sub.Key))
                {
                    if (sub.IsSubclassOf(typeof(FieldValidation)))
                    {
                        this[sub.Name]?.FirstColumn.AddSubscriber(col);
                    }
                    else if (sub.IsSubclassOf(typeof(ColumnValidation)))
                    {
                        var parts = sub.FullName?.Split('.').Last().Split('+');
                        if (parts is { Length: >= 2 }) this[parts[0], parts[1]]?.AddSubscriber(col);
                    }
                }
            }
        }

        public void Update(object parameters) // In case some of the rules are dependant upon parameters that weren't present at load time.
        {
            // A null parameter set leaves every rule as it was.
            if (parameters == null) return;
            foreach (var rt in RecordTypeValidations)
            {
                foreach (var field in rt.FieldValidations.Select(field => field.Value))
                {
                    field.BaseUpdate(parameters);
                    foreach (var col in field.Columns)
                    {
                        col.BaseUpdate(parameters);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new ErrorChecks on each call, so checks added to PostValidationChecks later
        /// still take part in the next call.
        /// </summary>
        public string[] GetErrors(EftsFile eftsFile)
        {
            var errorChecks = new ErrorChecks(this);
            errorChecks.PostValidationChecks.AddRange(PostValidationChecks);

            return errorChecks.GetErrors(eftsFile);
        }

        public static string GetSelectedMask(EftsFile eftsFile, Dictionary<string, string>[] maskIfs)
        {
            // A null or empty condition list gives an empty mask without calling MaskIfService.
            return maskIfs == null || maskIfs.Length == 0 ? "" : MaskIfService.GetSelectedMask(eftsFile, maskIfs);
        }

        /// <summary>
        /// Returns the configured display name when there is one. Otherwise it falls back to field
        /// and column joined by '_' with dots replaced. For example, "IMA" and "MAK" give
        /// "IMA_MAK", and "IMA" with an empty column gives "IMA_".
        /// </summary>
        public string GetFieldName(string field, string column)
        {
            if (!string.IsNullOrEmpty(column))
            {
                var col = this[field, column];
                if (!string.IsNullOrEmpty(col?.Name)) return col.Name;
            }
            else
            {
                var fld = this[field];
                if (!string.IsNullOrEmpty(fld?.Name)) return fld.Name;
            }

            return (field + "_" + column).Replace('.', '_');
        }

        /// <summary>
        /// Creates F through its parameterless constructor and adds it under its own RecordType. It
        /// initializes the field and its columns with the bound file and that file's parameters,
        /// both null before Initialize. Subscriptions of the new rule are not wired.
        /// </summary>
        public F AddField<F>() where F : FieldValidation
        {
            var field = (F)Activator.CreateInstance(typeof(F));
            RecordTypeValidations[field.RecordType].Add(field);
            field.BaseInitialize(EftsFile, EftsFile?.Parameters);
            foreach (var column in field.Columns)
            {
                column.BaseInitialize(EftsFile, EftsFile?.Parameters);
            }

            return field;
        }

        /// <summary>
        /// Matches on the exact runtime type, so a subclass of F is not found.
        /// </summary>
        public F GetField<F>() where F : FieldValidation => GetFieldValidation(typeof(F)) as F;

        public ColumnValidation GetFirstColumn<F>() where F : FieldValidation => GetColumnValidation(typeof(F));

        public C GetColumn<C>() where C : ColumnValidation => GetColumnValidation(typeof(C)) as C;

        private FieldValidation GetFieldValidation(Type fieldType) => RecordTypeValidations.SelectMany(x => x.FieldValidations.Values).SingleOrDefault(x => x.GetType() == fieldType);

        /// <summary>
        /// Resolves a type in one of three ways. A field type gives that field's first column. A
        /// type nested in a field type is searched only within that declaring field. Any other type
        /// is searched across all columns of all fields.
        /// </summary>
        private ColumnValidation GetColumnValidation(Type fieldType)
        {
            if (fieldType.IsSubclassOf(typeof(FieldValidation))) return GetFieldValidation(fieldType)?.FirstColumn;
            if (fieldType.DeclaringType?.IsSubclassOf(typeof(FieldValidation)) == true)
            {
                var fldType = RecordTypeValidations.SelectMany(x => x.FieldValidations.Values).SingleOrDefault(x => x.GetType() == fieldType.DeclaringType);
                if(fldType == null) return null;
                return fldType.Columns.SingleOrDefault(x => x.GetType() == fieldType);
            }

            return RecordTypeValidations.SelectMany(x => x.FieldValidations.Values).SelectMany(x => x.Columns).SingleOrDefault(x => x.GetType() == fieldType);
        }

        public ColumnValidation GetColumnValidation(InformationItem item)
        {
            // Walks from the item up to its record type and its field's record number, then picks
            // the column by the item's column number.
            return this[item.ParentSubField.ParentField.ParentRecord.RecordType, item.ParentSubField.ParentField.RecordNumber, item.ColumnNumber];
        }

        /// <summary>
        /// Writes nothing when there is no Demographics DPR column. Otherwise it stores the given
        /// date, or today, formatted with that column's DateFormat.
        /// </summary>
        public virtual void SetDatePrinted(DateTime? dateTime = null)
        {
            var dpr = this[RecordType.Demographics, "DPR", "DPR"];
            if (dpr == null) return;
            EftsFile[RecordType.Demographics, "DPR", 0, 0] = (dateTime ?? (dateTime = DateTime.Today)).Value.ToString(dpr.DateFormat);
        }

        public virtual DateTime? GetDatePrinted()
        {
            var dpr = this[RecordType.Demographics, "DPR", "DPR"];
            if (dpr == null) return null;

            // Parses with the same DateFormat and the invariant culture. A value that does not
            // match exactly gives null instead of throwing.
            if (DateTime.TryParseExact(dpr.Get(0), dpr.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)) return dt;

            return null;
        }

        public virtual void SetOfficer(string userName) { }

        /// <summary>
        /// Writes each of make, model and serial number only if its column is found. Each value is
        /// truncated to that column's maximum length. The lookups search all record types, but the
        /// writes go to Demographics.
        /// </summary>
        public virtual void SetMakeModelSerialNumber(MakeModelSerialNo makeModelSerialNo)
        {
            var mak = this["IMA", "MAK"];
            var mod = this["IMA", "MODL"];
            var sn = this["IMA", "SERNO"];

            if (mak != null) EftsFile[RecordType.Demographics, "IMA", 0, "MAK"] = makeModelSerialNo.Make.Truncate((int)mak.Length.Maximum);
            if (mod != null) EftsFile[RecordType.Demographics, "IMA", 0, "MODL"] = makeModelSerialNo.Model.Truncate((int)mod.Length.Maximum);
            if (sn != null) EftsFile[RecordType.Demographics, "IMA", 0, "SERNO"] = makeModelSerialNo.SerialNo.Truncate((int)sn.Length.Maximum);
        }

        public virtual void SetCaptureDevice(CaptureDevice captureDevice) { }

        public virtual MakeModelSerialNo GetMakeModelSerialNo() =>
            new MakeModelSerialNo
            {
                Make = EftsFile[RecordType.Demographics, "IMA", 0, "MAK"],
                Model = EftsFile[RecordType.Demographics, "IMA", 0, "MODL"],
                SerialNo = EftsFile[RecordType.Demographics, "IMA", 0, "SERNO"],
            };

        public virtual void SetResolution(int dpi)
        {
            // Exactly 500 selects one value. Any other dpi, such as 0 or 1000, selects the other,
            // and NTR and NSR always receive the same value.
            var val = dpi == 500 ? "19.69" : "39.38";
            EftsFile[RecordType.Transaction, "NTR", 0, 0] = val;
            EftsFile[RecordType.Transaction, "NSR", 0, 0] = val;
        }

        public static class SpecialChars
        {
            /// <summary>
            /// The two sets differ only in that AnyPrintable also allows a period.
            /// </summary>
            public const string AnyPrintableNoPeriod = "!@#$%^&*()_+-={}|[]\\:\";'<>?,/ ";
            public const string AnyPrintable = "!@#$%^&*()_+-={}|[]\\:\";'<>?,/ .";
        }

        public virtual FieldValidation GetAmpField() => this[RecordType.Demographics, "AMP"];

        public virtual ColumnValidation GetAmpFGPColumn() => this[RecordType.Demographics, "AMP", "FGP"];

        public virtual ColumnValidation GetAmpValueColumn() => this[RecordType.Demographics, "AMP", "CD"];

        /// <summary>
        /// Needs the AMP CD column to exist. The third element of each allowable value is cast to
        /// AnnotationType. The result is the key of the first value whose annotation matches, or
        /// null when none matches.
        /// </summary>
        public virtual string GetSlapAmpValue(AnnotationType annotationType) =>
            GetAmpValueColumn()
                .Values.AllowableValueCollection.Select(x => new { AnnotationType = (AnnotationType)x[2], x.Key })
                .FirstOrDefault(x => x.AnnotationType == annotationType)?.Key;

        public virtual string GetAmpPrintValue(string ampValue)
        {
            return ampValue;
        }

        public virtual string FullName
        {
            // Reads and writes the NAM field by mnemonic, at the first subfield and item.
            get => EftsFile["NAM", 0, 0];
            set => EftsFile["NAM", 0, 0] = value;
        }

        public virtual INameFormat GetNameFormat() => new NameFormat();

        public virtual Name GetName()
        {
            string efts = FullName;
            var name = new Name { NameFormat = GetNameFormat() };
            // An empty NAM value leaves FullName unset on the returned Name, which then carries
            // only its format.
            if (!string.IsNullOrEmpty(efts))
            {
                name.FullName = efts;
            }
            return name;
        }

        public virtual void SetName(Name name)
        {
            FullName = name.ToString();
        }

        /// <summary>
        /// A null result from an overriding GetName gives an empty string here. Trim drops the
        /// separating space when a part is empty, for example First "Ann" with an empty Last gives
        /// "Ann".
        /// </summary>
        public string FirstLastName => (GetName() is { } b ? $"{b.First} {b.Last}" : string.Empty).Trim();

        public string LastFirstName => (GetName() is { } b ? $"{b.Last}, {b.First}" : string.Empty).Trim();

        public virtual string GivenNames => (GetName() is { } b ? $"{b.First} {b.Middle}" : string.Empty).Trim();

        public string FirstName => GetName().First;

        public string LastName => GetName().Last;

        public string MiddleName => GetName().Middle;

        public virtual string FullAddress
        {
            get => EftsFile["RES", 0, 0];
            set => EftsFile["RES", 0, 0] = value;
        }

        public virtual IAddressParse GetAddressParser() => new AddressParse();

        public virtual IAddressFormat GetAddressFormat() => new AddressMultiLineFormat();

        /// <summary>
        /// Attaches the format and parser before setting FullAddress. An empty RES value leaves the
        /// address unset.
        /// </summary>
        public virtual Address GetAddress()
        {
            string efts = FullAddress;
            var address = new Address
            {
                AddressFormat = GetAddressFormat(),
                AddressParse = GetAddressParser(),
            };

            if (!string.IsNullOrEmpty(efts))
            {
                address.FullAddress = efts;
            }
            return address;
        }

        public virtual void SetAddress(Address address)
        {
            FullAddress = address.ToString();
        }

        public virtual string GetEmployeeId() => EftsFile["EmployeeId", 0, 0];

        public virtual void SetPhone(string phone) => EftsFile[RecordType.Demographics, 201, 0, 0] = phone;

        public virtual string GetPhone()
        {
            // Prefers field 23001 and falls back to 201, which is where SetPhone writes. A phone
            // set through SetPhone is read back only while 23001 is empty.
            var tel = EftsFile[RecordType.Demographics, 23001, 0, 0];
            if (string.IsNullOrEmpty(tel)) tel = EftsFile[RecordType.Demographics, 201, 0, 0];
            return tel;
        }

        public virtual void SetEmail(string email) => EftsFile[RecordType.Demographics, 200, 0, 0] = email;

        public virtual string GetEmail()
        {
            // Uses the same fallback as GetPhone: 23002 first, then 200, where SetEmail writes.
            var email = EftsFile[RecordType.Demographics, 23002, 0, 0];
            if (string.IsNullOrEmpty(email)) email = EftsFile[RecordType.Demographics, 200, 0, 0];
            return email;
        }

        public virtual string GetTechnician() => EftsFile[RecordType.Demographics, 811, 0, 0];
        public virtual string GetStation() => EftsFile[RecordType.Demographics, Typed.FieldNumbers.T2_STATION, 0, 0];
        public virtual string GetReferenceId() => EftsFile[RecordType.Transaction, "TCN", 0, 0];
    }
}
