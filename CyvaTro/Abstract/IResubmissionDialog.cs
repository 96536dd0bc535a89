/*
 * MEF exports every implementing type as a resubmission dialog: IsValid checks the tot, ori and
 * dai values, ShowDialog returns a nullable result, and it then supplies a DuplicateReason and
 * updates an EftsFile.
 */
using System.ComponentModel.Composition;
using CyvaTro.Enums;
using CyvaTro.Efts;

namespace CyvaTro.Abstract
{
    [InheritedExport]
    public interface IResubmissionDialog
    {
        bool IsValid(string tot, string ori, string dai);

        bool IsDefault { get; }

        bool? ShowDialog();

        DuplicateReason GetDuplicateReason();

        void UpdateEnrollment(EftsFile eftsFile);
    }
}
