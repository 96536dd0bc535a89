/*
 * Chooses the hand check the program uses from the IHandCheck exports that MEF gathers. A real
 * implementation replaces the default simply by being exported without the IsNullObject flag.
 */
using CyvaTro.Fingerprint.Checks.Abstract;
using System.ComponentModel.Composition;
using CyvaTro.Efts.Properties;
using System;
using System.Collections.Generic;
using CyvaTro.Abstract;

namespace CyvaTro.Fingerprint.Checks.Factories;

[Export(typeof(IHandCheckFactory)), PartCreationPolicy(CreationPolicy.NonShared)]
public class HandCheckFactory : IHandCheckFactory
{
    [ImportMany(typeof(IHandCheck))]
    public IEnumerable<Lazy<IHandCheck, INullObjectMetadata>> HandCheckers { get; set; }

    [NotNull]
    public IHandCheck Create()
    {
        foreach (var handCheck in HandCheckers)
        {
            if (!handCheck.Metadata.IsNullObject)
                return handCheck.Value;
        }

        // Should always have a default NullObject
        foreach (var handCheck in HandCheckers)
        {
            if (handCheck.Metadata.IsNullObject)
                return handCheck.Value;
        }

        // This line is reached only when no IHandCheck export was composed at all, since every
        // export matches one of the two loops.
        throw new InvalidOperationException("The default Hand Check class is missing");
    }
}
