/*
 * Carries a FeedbackRolling value plus speed and inconsistency numbers in readonly fields, set
 * once by an internal constructor within this assembly.
 */
using Fenlaza.ISegLib.Enums;

namespace Fenlaza.ISegLib
{
    public class RolledPrintResult
    {
        public readonly FeedbackRolling Feedback;
        public readonly int Speed;
        public readonly int Inconsistency;

        internal RolledPrintResult(FeedbackRolling feedback, int speed, int inconsistency)
        {
            Feedback = feedback;
            Speed = speed;
            Inconsistency = inconsistency;
        }
    }
}
