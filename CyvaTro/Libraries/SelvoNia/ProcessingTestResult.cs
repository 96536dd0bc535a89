/*
 * Holds the timings and pass/fail flags of a processing test as read-only values set once by the
 * internal constructor. The Nfiq fields are exposed under ImageQuality property names.
 */
using System;

namespace CyvaTro.Libraries.SelvoNia
{
    public class ProcessingTestResult
    {
        /// <summary>
        /// Backing fields for the time properties below. Each property returns its field unchanged.
        /// </summary>
        private readonly TimeSpan type14FrameTime;
        private readonly TimeSpan type14ProcessingTime;
        private readonly TimeSpan type14ProcessingTimeCumulative;
        private readonly TimeSpan type14HaloTime;
        private readonly TimeSpan type14HaloTimeCumulative;
        /// <summary>
        /// The two Nfiq fields back Type14ImageQualityTime and Type14ImageQualityTimeCumulative.
        /// The two HaloNfiq fields back the Halo image-quality properties.
        /// </summary>
        private readonly TimeSpan type14NfiqTime;
        private readonly TimeSpan type14NfiqTimeCumulative;
        private readonly TimeSpan type14HaloNfiqTime;
        private readonly TimeSpan type14HaloNfiqTimeCumulative;
        private readonly TimeSpan type14RecommendedMinimum;

        /// <summary>
        /// Only library code can create a result. Each argument is stored as given, with no checks
        /// and no derived values.
        /// </summary>
        internal ProcessingTestResult(bool canceled,
                                      TimeSpan type14FrameTime,
                                      TimeSpan type14ProcessingTime,
                                      TimeSpan type14ProcessingTimeCumulative,
                                      TimeSpan type14HaloTime,
                                      TimeSpan type14HaloTimeCumulative,
                                      TimeSpan type14NfiqTime,
                                      TimeSpan type14NfiqTimeCumulative,
                                      TimeSpan type14HaloNfiqTime,
                                      TimeSpan type14HaloNfiqTimeCumulative,
                                      TimeSpan type14RecommendedMinimum,
                                      bool type14MeetsMinimum,
                                      bool type14MeetsMinimumHalo,
                                      bool type14MeetsMinimumQuality,
                                      bool type14MeetsMinimumHaloQuality)
        {
            this.Canceled = canceled;
            this.type14FrameTime = type14FrameTime;
            this.type14ProcessingTime = type14ProcessingTime;
            this.type14ProcessingTimeCumulative = type14ProcessingTimeCumulative;
            this.type14HaloTime = type14HaloTime;
            this.type14HaloTimeCumulative = type14HaloTimeCumulative;
            this.type14NfiqTime = type14NfiqTime;
            this.type14NfiqTimeCumulative = type14NfiqTimeCumulative;
            this.type14HaloNfiqTime = type14HaloNfiqTime;
            this.type14HaloNfiqTimeCumulative = type14HaloNfiqTimeCumulative;
            this.type14RecommendedMinimum = type14RecommendedMinimum;
            this.Type14MeetsMinimum = type14MeetsMinimum;
            this.Type14MeetsMinimumHalo = type14MeetsMinimumHalo;
            Type14MeetsMinimumQuality = type14MeetsMinimumQuality;
            Type14MeetsMinimumHaloQuality = type14MeetsMinimumHaloQuality;
        }

        /// <summary>
        /// True when the test was stopped before it completed. The other values are stored just as
        /// the caller passed them.
        /// </summary>
        public bool Canceled { get; }
        /// <summary>
        /// Time per frame as reported to the constructor.
        /// </summary>
        public TimeSpan Type14FrameTime => type14FrameTime;

        /// <summary>
        /// Time required to process the last scan.
        /// </summary>
        public TimeSpan Type14ProcessingTime => type14ProcessingTime;

        /// <summary>
        /// Time required to process the last scan plus the total of each prior scan's processing time.
        /// </summary>
        public TimeSpan Type14ProcessingTimeCumulative => type14ProcessingTimeCumulative;
        /// <summary>
        /// Halo timing for the last scan, and the running total across scans, as passed in.
        /// </summary>
        public TimeSpan Type14HaloTime => type14HaloTime;
        public TimeSpan Type14HaloTimeCumulative => type14HaloTimeCumulative;

        /// <summary>
        /// Gets the amount of time required to calculate the last scan's image quality.
        /// </summary>
        public TimeSpan Type14ImageQualityTime => type14NfiqTime;

        /// <summary>
        /// Gets the amount of time required to calculate the last scan's image quality, plus the total
        /// amount of time for all previous scans' image quality calculations.
        /// </summary>
        public TimeSpan Type14ImageQualityTimeCumulative => type14NfiqTimeCumulative;
        /// <summary>
        /// Time spent on both halo and image quality for the last scan, and the running total.
        /// </summary>
        public TimeSpan Type14HaloImageQualityTime => type14HaloNfiqTime;
        public TimeSpan Type14HaloImageQualityTimeCumulative => type14HaloNfiqTimeCumulative;
        /// <summary>
        /// The minimum time value reported alongside the results.
        /// </summary>
        public TimeSpan Type14RecommendedMinimum => type14RecommendedMinimum;
        /// <summary>
        /// These four flags are stored as given. This class does not compare any of the times
        /// against Type14RecommendedMinimum itself.
        /// </summary>
        public bool Type14MeetsMinimum { get; }
        public bool Type14MeetsMinimumHalo { get; }
        public bool Type14MeetsMinimumQuality { get; }
        public bool Type14MeetsMinimumHaloQuality { get; }
    }
}
