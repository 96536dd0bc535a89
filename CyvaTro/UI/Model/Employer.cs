/*
 * Employer model that keeps the company name itself and delegates the address fields to a private
 * Address. FullAddress joins the two or splits them apart, with the company as the first line.
 */
using System;
using CyvaTro.Efts.Classes;

namespace CyvaTro.UI.Model
{
    /// <summary>
    /// An employer: the company name on the first line, then its address (see <see cref="Address"/>).
    /// </summary>
    public class Employer
    {
        private readonly Address _address = new();

        public string Company { get; set; }

        public string Line1
        {
            get => _address.Line1;
            set => _address.Line1 = value;
        }

        public string City
        {
            get => _address.City;
            set => _address.City = value;
        }

        public string State
        {
            get => _address.State;
            set => _address.State = value;
        }

        public string PostalCode
        {
            get => _address.PostalCode;
            set => _address.PostalCode = value;
        }

        public string FullAddress
        {
            get
            {
                var address = _address.FullAddress;
                // With an empty address only Company is returned, so no trailing newline appears.
                return string.IsNullOrEmpty(address) ? Company : Company + Environment.NewLine + address;
            }
            set
            {
                // Splits at the first line break only, so "A\nB\nC" gives Company "A" and address
                // "B\nC"; null input gives an empty Company and a null address.
                var lines = (value ?? string.Empty).Split(new[] { "\r\n", "\n", "\r" }, 2, StringSplitOptions.None);
                Company = lines[0];
                _address.FullAddress = lines.Length > 1 ? lines[1] : null;
            }
        }
    }
}
