/*
 * Three print outcomes for an enrollment: failed, retried or printed.
 */
namespace CyvaTro.Contracts.Enums.MyCard;

public enum EnrollmentActivity
{
    PrintFailed,
    PrintRetried,
    Printed
}
