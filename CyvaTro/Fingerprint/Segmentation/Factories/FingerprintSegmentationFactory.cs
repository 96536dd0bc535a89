/*
 * Picks one slap segmentor from every imported ISegmentor export. Create scans the lazy imports
 * twice: first for any entry whose metadata is not a null object, then for a null-object fallback.
 * It throws if neither exists. Only the chosen entry's Value is instantiated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CyvaTro.Abstract;
using CyvaTro.Fingerprint.Segmentation.Abstract;

namespace CyvaTro.Fingerprint.Segmentation.Factories
{
    [Export(typeof(IFingerprintSegmentorFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class FingerprintSegmentationFactory : IFingerprintSegmentorFactory
    {
        [ImportMany(typeof(ISegmentor))]
        public IEnumerable<Lazy<ISegmentor, INullObjectMetadata>> FingerprintSegmentors
        {
            get;
            set;
        }

        public ISegmentor Create()
        {
            foreach (var segmentor in this.FingerprintSegmentors)
            {
                if (!segmentor.Metadata.IsNullObject)
                {
                    return segmentor.Value;
	            }
            }

            // Reached only when the imports are empty or all are null objects.
            foreach (var segmentor in this.FingerprintSegmentors)
            {
                if (segmentor.Metadata.IsNullObject)
                {
                    return segmentor.Value;
	            }
            }

            throw new System.InvalidOperationException("The default segmentation class is missing");
        }
    }
}
