using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides the data for the result of a frame rate test.
    /// </summary>
    public class FrameRateTestResult
    {
        #region Instance Variables

        private TimeSpan elapsedTime;

        #endregion

        #region Constructors

        /// <summary>
        /// The elapsed time arrives as seconds in a float. For example, 2.5 becomes a 2.5-second
        /// TimeSpan. A NaN or out-of-range value makes TimeSpan.FromSeconds throw. Rate is stored
        /// as passed rather than computed from FrameCount and elapsed time, so the two need not
        /// match exactly.
        /// </summary>
        internal FrameRateTestResult(FrameRateTestType testType, int frameCount, float elapsedTime, float rate, float recommendedMinimum, bool canceled)
        {
            TestType = testType;
            FrameCount = frameCount;
            this.elapsedTime = TimeSpan.FromSeconds(elapsedTime);
            Rate = rate;
            RecommendedMinimum = recommendedMinimum;
            Canceled = canceled;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the frame rate test was canceled.
        /// </summary>
        /// <value><c>true</c> if canceled; otherwise, <c>false</c>.</value>
        public bool Canceled { get; }

        /// <summary>
        /// Gets the general duration of the frame rate test.
        /// </summary>
        /// <value>The elapsed time.</value>
        public TimeSpan ElapsedTime
        {
            get { return elapsedTime; }
        }

        /// <summary>
        /// Gets the number of captured frames.
        /// </summary>
        /// <value>The frame count.</value>
        public int FrameCount { get; }

        /// <summary>
        /// Gets the number of frames captured per second.
        /// </summary>
        /// <value>The rate.</value>
        public float Rate { get; }

        /// <summary>
        /// Gets the minimum frame rate recommended for the device.
        /// </summary>
        /// <value>The recommended minimum.</value>
        public float RecommendedMinimum { get; }

        /// <summary>
        /// Gets the frame rate test type.
        /// </summary>
        /// <value>The type of the test.</value>
        public FrameRateTestType TestType { get; }

        #endregion
    }
}
