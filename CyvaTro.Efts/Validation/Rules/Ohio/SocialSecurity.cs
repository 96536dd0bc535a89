/*
 * Adjusts the general SSN rule. All nines fails with the generic invalid message before the base
 * checks run, and all zeros passes outright. Anything else, including non-strings, goes to the
 * base rule.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.Rules.Ohio
{
    public class SocialSecurity : Rules.SocialSecurity
    {
        public SocialSecurity(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        /// <inheritdoc />
        public override string Validate(object value)
        {
            if (value is string text)
            {
                switch (text)
                {
                    case "999999999":
                        return ValidationMessages.SSN_Invalid;
                    case "000000000":
                        return null;
                }
            }

            return base.Validate(value);
        }
    }
}
