/*
 * Chooses the EAD text based on CardPrintSettings.EmployerPrintOption: an empty string, the
 * enrollment value read through the base TextValue, or CompanySettings.FullNameAndAddress. Any
 * option not listed also yields an empty string.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts;
using CyvaTro.Models;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Controls;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class EAD : TextValue
    {
        private readonly CompanySettings _companySettings;
        private readonly IAddressFormatService _addressFormatService;

        [ImportingConstructor]
        public EAD(CardPrintSettings cardPrintSettings, CompanySettings companySettings, IAddressFormatService addressFormatService)
        {
            _companySettings = companySettings;
            _addressFormatService = addressFormatService;
        }

        public override string Mnemonic => "EAD";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            string text;
            switch (CardPrintSettings.EmployerPrintOption)
            {
                case EmployerPrintOptions.DoNotPrintEmployer:
                    text = string.Empty;
                    break;
                case EmployerPrintOptions.PrintFromEnrollment:
                    text = base.GetText(textField, efts);
                    break;
                case EmployerPrintOptions.PrintFromSettings:
                    // This branch ignores the EftsFile, so every card gets the same company text.
                    text = _companySettings.FullNameAndAddress;
                    break;
                default:
                    text = string.Empty;
                    break;
            }

            // Applied after every branch, so empty results also pass through the address service.
            return _addressFormatService.CorrectNebraskaStateAbbreviation(text);
        }
    }
}
