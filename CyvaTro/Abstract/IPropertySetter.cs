/*
 * MEF exports every implementing type as a property setter: Initialize binds it to an EftsFile and
 * an EnrollmentMode, RefreshProperty handles ValueChangedEventArgs, and Cleanup is also provided.
 */
using System.ComponentModel.Composition;
using CyvaTro.Concrete;
using CyvaTro.Efts;

namespace CyvaTro.Abstract
{
    [InheritedExport]
    public interface IPropertySetter
    {
        void RefreshProperty(object sender, ValueChangedEventArgs e);

        void Cleanup();

        void Initialize(EftsFile eftsFile, EnrollmentMode enrollmentMode);
    }
}
