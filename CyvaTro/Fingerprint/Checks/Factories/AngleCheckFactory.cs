/*
 * Chooses the angle check the program uses from the IAngleCheck exports that MEF composes into
 * AngleCheckers. A real implementation is preferred over the null-object default.
 */
using CyvaTro.Fingerprint.Checks.Abstract;
using System.ComponentModel.Composition;
using CyvaTro.Efts.Properties;
using System;
using System.Collections.Generic;
using CyvaTro.Abstract;

namespace CyvaTro.Fingerprint.Checks.Factories;

[Export(typeof(IAngleCheckFactory)), PartCreationPolicy(CreationPolicy.NonShared)]
public class AngleCheckFactory : IAngleCheckFactory
{
    [ImportMany(typeof(IAngleCheck))]
    public IEnumerable<Lazy<IAngleCheck, INullObjectMetadata>> AngleCheckers { get; set; }

    [NotNull]
    public IAngleCheck Create()
    {
        foreach (var angleCheck in AngleCheckers)
        {
            // The first export not flagged IsNullObject wins, and Value creates it only at this
            // point, so the exports skipped here are not built.
            if (!angleCheck.Metadata.IsNullObject)
                return angleCheck.Value;
        }

        // Should always have a default NullObject
        foreach (var angleCheck in AngleCheckers)
        {
            if (angleCheck.Metadata.IsNullObject)
                return angleCheck.Value;
        }

        throw new InvalidOperationException("The default Angle Check class is missing");
    }
}
