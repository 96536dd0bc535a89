using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Marks the ending of an acquisition that was started with the LiveScanDevice Acquire() method.
    /// </summary>
    public class AsyncAcquireCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Each constructor sets only one outcome. This one leaves Canceled false, so a failure is
        /// never also reported as canceled.
        /// </summary>
        internal AsyncAcquireCompleteEventArgs(Exception exception)
            : base()
        {
            this.Exception = exception;
        }

        /// <summary>
        /// Leaves Exception null, so handlers that find no Exception should then read Canceled to
        /// tell a finished acquisition from a canceled one.
        /// </summary>
        internal AsyncAcquireCompleteEventArgs(bool canceled)
            : base()
        {
            this.Canceled = canceled;
        }

        /// <summary>
        /// Gets an exception that occurred during the asynchronous operation.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets a value indicating whether or not the asynchronous operation was canceled.
        /// </summary>
        public bool Canceled { get; private set; }
    }

    /// <summary>
    /// Marks the ending of an inquiry that was started with the LiveScanDevice Calibrate() method.
    /// </summary>
    public class AsyncCalibrateCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// As with acquisition, the failure constructor leaves Canceled false and the cancel
        /// constructor leaves Exception null.
        /// </summary>
        internal AsyncCalibrateCompleteEventArgs(Exception exception)
            : base()
        {
            this.Exception = exception;
        }

        internal AsyncCalibrateCompleteEventArgs(bool canceled)
            : base()
        {
            this.Canceled = canceled;
        }

        /// <summary>
        /// Gets an exception that occurred during the asynchronous operation.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets a value indicating whether or not the asynchronous operation was canceled.
        /// </summary>
        public bool Canceled { get; private set; }
    }

    /// <summary>
    /// Marks the ending of a frame rate test that was started with the LiveScanDevice AsyncFrameRateTest() method.
    /// </summary>
    public class AsyncFrameRateTestCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// The time is kept as a TimeSpan so the native seconds value is converted once, at
        /// construction.
        /// </summary>
        private TimeSpan elapsedTime;

        /// <summary>
        /// On the failure path, FrameCount, Rate and RecommendedMinimum stay 0, ElapsedTime stays
        /// TimeSpan.Zero and Canceled stays false. Only TestType is meaningful alongside Exception.
        /// </summary>
        internal AsyncFrameRateTestCompleteEventArgs(FrameRateTestType testType, Exception exception)
            : base()
        {
            this.TestType = testType;
            this.Exception = exception;
        }

        internal AsyncFrameRateTestCompleteEventArgs(
            FrameRateTestType testType,
            int frameCount,
            float elapsedTime,
            float rate,
            float recommendedMinimum,
            bool canceled)
            : base()
        {
            this.TestType = testType;
            this.FrameCount = frameCount;
            // Seconds arrive as a float and are widened to double, so 2.5f becomes a 2.5-second
            // TimeSpan. NaN makes TimeSpan.FromSeconds throw.
            this.elapsedTime = TimeSpan.FromSeconds(elapsedTime);
            // Rate is stored as given and is not recomputed from FrameCount and ElapsedTime here.
            // For example, 300 frames over 10 seconds reads as 30 only if 30 was passed in.
            this.Rate = rate;
            this.RecommendedMinimum = recommendedMinimum;
            this.Canceled = canceled;
        }

        /// <summary>
        /// Gets an exception that occurred during the asynchronous operation.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets the type of test performed.
        /// </summary>
        public FrameRateTestType TestType { get; private set; }

        /// <summary>
        /// Gets the number of frames tested.
        /// </summary>
        public int FrameCount { get; private set; }

        /// <summary>
        /// Gets the elapsed time allotted to complete the test.
        /// </summary>
        public TimeSpan ElapsedTime
        {
            get
            {
                return this.elapsedTime;
            }
        }

        /// <summary>
        /// Gets the rate of the device.
        /// FrameCount / ElapsedTime
        /// </summary>
        public float Rate { get; private set; }

        /// <summary>
        /// Gets the device recommended frame rate for this type of test.
        /// </summary>
        public float RecommendedMinimum { get; private set; }

        /// <summary>
        /// Gets a value indicating whether or not the asynchronous operation was canceled.
        /// </summary>
        public bool Canceled { get; private set; }
    }

    /// <summary>
    /// Marks the ending of an inquiry that was started with the LiveScanDevice Initialize() method.
    /// </summary>
    public class AsyncInitializeCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// This type has no cancel path. The only outcome carried is an Exception, which stays null
        /// when none is passed.
        /// </summary>
        internal AsyncInitializeCompleteEventArgs(Exception exception)
            : base()
        {
            this.Exception = exception;
        }

        /// <summary>
        /// Gets an exception that occurred during the asynchronous operation.
        /// </summary>
        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// Marks the ending of an inquiry that was started with the LiveScanDevice Open() method.
    /// </summary>
    public class AsyncOpenCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Same split as the other completion args: there is one constructor per outcome, and the
        /// property it does not set keeps its default.
        /// </summary>
        internal AsyncOpenCompleteEventArgs(Exception exception)
            : base()
        {
            this.Exception = exception;
        }

        internal AsyncOpenCompleteEventArgs(bool canceled)
            : base()
        {
            this.Canceled = canceled;
        }

        /// <summary>
        /// Gets an exception that occurred during the asynchronous operation.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets a value indicating whether or not the asynchronous operation was canceled.
        /// </summary>
        public bool Canceled { get; private set; }
    }

    /// <summary>
    /// Marks the ending of an asychronous processing test.
    /// </summary>
    public class AsyncProcessingTestCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// The failure path leaves TestResult at its default, so check Exception before reading
        /// TestResult.
        /// </summary>
        internal AsyncProcessingTestCompleteEventArgs(Exception exception)
            : base()
        {
            this.Exception = exception;
        }

        /// <summary>
        /// The success path leaves Exception null.
        /// </summary>
        internal AsyncProcessingTestCompleteEventArgs(ProcessingTestResult testResult) : base()
        {
            this.TestResult = testResult;
        }

        /// <summary>
        /// Gets an exception that occurred during the asynchronous operation.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets the Processing Test Results.
        /// </summary>
        public ProcessingTestResult TestResult { get; private set; }
    }
}
