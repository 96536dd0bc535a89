/*
 * Extends the general SSN rule so that the all-ones number passes; the base rule would reject it
 * as a test value. Every other input goes to the base rule unchanged.
 */
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.Rules.Arkansas
{
    public class SocialSecurity : Rules.SocialSecurity
    {
        public SocialSecurity(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        /// <inheritdoc />
        public override string Validate(object value)
        {
            string ssn = value as string;

            // 111111111 allowed for Arkansas
            if (ssn != null &&
                ssn.Equals("111111111"))
            {
                return null;
            }

            return base.Validate(value);
        }
    }
}
