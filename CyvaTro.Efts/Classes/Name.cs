using System.Text.Json.Serialization;
using CyvaTro.Efts.Abstract;

namespace CyvaTro.Efts.Classes
{
    /// <summary>
    /// https://fbibiospecs.fbi.gov/file-repository/terminology-description-and-usage-v3-01.pdf-1/view Section 7.1.2
    /// https://fbibiospecs.fbi.gov/ebts/approved-revisions-and-archived-versions/ebts-v11-281-approved-on-1-23-2019 Section 8.11 – Subject Name
    /// </summary>
    public class Name
    {
        /// <summary>
        /// Parser and formatter can be swapped and are kept out of JSON, so only the name parts
        /// serialize.
        /// </summary>
        [JsonIgnore]
        public INameParse NameParse { get; set; } = new NameParse();

        [JsonIgnore]
        public INameFormat NameFormat { get; set; } = new NameFormat();

        public Name()
        {
        }

        public Name(string fullName)
        {
            FullName = fullName;
        }

        /// <summary>
        /// FullName is not stored. Reading it formats the parts, and writing it parses the text and
        /// overwrites First, Middle, Last and Suffix. A round trip can reorder text: "John Smith"
        /// reads back as "Smith,John".
        /// </summary>
        public string FullName
        {
            get => NameFormat.ToString(this);
            set
            {
                var n = NameParse.Parse(value);
                First = n.First;
                Middle = n.Middle;
                Last = n.Last;
                Suffix = n.Suffix;
            }
        }

        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// First Name
        /// </summary>
        public string First { get; set; }
        /// <summary>
        /// Middle Names completely.  Can have multiple names (or initials) separated by spaces
        /// Example: A B C  with A B C representing three different middle names or initials
        /// </summary>
        public string Middle { get; set; }
        /// <summary>
        /// First individual middle name/initial
        /// Example: Tom J Smith - J would be in Middle 1
        /// </summary>
        [JsonIgnore]
        public string Middle1
        {
            get
            {
                if (string.IsNullOrEmpty(Middle))
                {
                    return string.Empty;
                }
                // Splits on single spaces, so doubled spaces yield empty entries. For example,
                // Middle "A  B" gives Middle1 "A" and Middle2 empty.
                string[] names = Middle.Split(' ');
                if (names.Length < 1)
                {
                    return string.Empty;
                }
                return names[0];
            }
        }
        
        /// <summary>
        /// Second individual middle name/initial
        /// Example: Tom J P Smith - P would be in Middle 2
        /// </summary>
        [JsonIgnore]
        public string Middle2
        {
            get
            {
                if (string.IsNullOrEmpty(Middle))
                {
                    return string.Empty;
                }
                string[] names = Middle.Split(' ');
                if (names.Length < 2)
                {
                    return string.Empty;
                }
                return names[1];
            }
        }
        
        /// <summary>
        /// Last Name
        /// </summary>
        public string Last { get; set; }
        /// <summary>
        /// Suffix (i.e. Jr, Sr, II, III - not titles like MD, LLD, PHD, etc.)
        /// </summary>
        public string Suffix { get; set; }
    }
}
