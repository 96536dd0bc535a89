/*
 * Picks the sequence check the program uses from the ISequenceCheck exports that MEF composes into
 * SequenceCheckers. Any implementation not flagged IsNullObject wins, and SequenceCheckNull is the
 * fallback.
 */
using CyvaTro.Fingerprint.Checks.Abstract;
using System.ComponentModel.Composition;
using CyvaTro.Efts.Properties;
using System;
using System.Collections.Generic;
using CyvaTro.Abstract;

namespace CyvaTro.Fingerprint.Checks.Factories
{
    [Export(typeof(ISequenceCheckFactory)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class SequenceCheckFactory : ISequenceCheckFactory
    {
        [ImportMany(typeof(ISequenceCheck))]
        public IEnumerable<Lazy<ISequenceCheck, INullObjectMetadata>> SequenceCheckers { get; set; }

        [NotNull]
        public ISequenceCheck Create()
        {
            // The factory is NonShared, but a Shared part returned here is one instance per
            // container. Callers of Create therefore share its IsBothThumbs and MatchingThreshold
            // values.
            foreach (var sequenceCheck in SequenceCheckers)
            {
                if (!sequenceCheck.Metadata.IsNullObject)
                    return sequenceCheck.Value;
            }

            // Should always have a default NullObject
            foreach (var sequenceCheck in SequenceCheckers)
            {
                if (sequenceCheck.Metadata.IsNullObject)
                    return sequenceCheck.Value;
            }
            //should never get here
            throw new InvalidOperationException("The default sequence check class is missing");
        }
    }
}
