/*
 * Duplicate reasons, as returned by IResubmissionDialog.GetDuplicateReason; the default value is
 * QualityError, which is zero.
 */
namespace CyvaTro.Enums
{
    public enum DuplicateReason
    {
        QualityError,

        BounceBack,

        InvalidData
    }
}
