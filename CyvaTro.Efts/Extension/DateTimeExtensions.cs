using System;

namespace CyvaTro.Efts.Extension
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The age from today
        /// </summary>
        /// <param name="birthDate"></param>
        /// <returns></returns>
        public static int Age(this DateTime birthDate)
        {
            // DateTime.Today is the local date, so the result can differ across time zones near
            // midnight.
            return Age(birthDate, DateTime.Today);
        }

        /// <summary>
        /// Calculates the age, given two dates
        /// reference: http://stackoverflow.com/questions/9/how-do-i-calculate-someones-age-based-on-a-datetime-type-birthday
        /// </summary>
        /// <param name="birthDate"></param>
        /// <param name="laterDate"></param>
        /// <returns></returns>
        public static int Age(this DateTime birthDate, DateTime laterDate)
        {
            var age = laterDate.Year - birthDate.Year;

            // A later date in the same or an earlier year gives 0, never a negative age.
            if (age <= 0)
                return 0;

            // Subtracts one if the birthday has not yet come in the later year, so a June birth
            // checked in March thirty years on gives 29. AddYears turns 29 February into 28
            // February in non-leap years.
            age -= Convert.ToInt32((laterDate.Date < birthDate.Date.AddYears(age)));

            return age;
        }
    }
}
