/*
 * Picks the quality check the program uses from the IQuality exports that MEF composes into
 * QualityCheckers. Any export not flagged IsNullObject is returned ahead of the default.
 */
using CyvaTro.Fingerprint.Checks.Abstract;
using System.ComponentModel.Composition;
using CyvaTro.Efts.Properties;
using System;
using System.Collections.Generic;
using CyvaTro.Abstract;


namespace CyvaTro.Fingerprint.Checks.Factories
{
    [Export(typeof(IQualityFactory)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class QualityFactory : IQualityFactory
    {
        [ImportMany(typeof(IQuality))]
        public IEnumerable<Lazy<IQuality, INullObjectMetadata>> QualityCheckers { get; set; }

        [NotNull]
        public IQuality Create()
        {
            foreach (var quality in QualityCheckers)
            {
                if (!quality.Metadata.IsNullObject)
                    return quality.Value;
            }

            // Should always have a default NullObject
            foreach (var quality in QualityCheckers)
            {
                // This fallback runs only when every export is a null object, such as QualityNull,
                // whose check always passes.
                if (quality.Metadata.IsNullObject)
                    return quality.Value;
            }
            //should never get here
            throw new InvalidOperationException("The default quality class is missing");
        }
    }
}
