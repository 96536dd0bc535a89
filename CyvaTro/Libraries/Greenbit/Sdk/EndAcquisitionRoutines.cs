namespace CyvaTro.Libraries.Greenbit.Sdk;

public static class EndAcquisitionRoutines
{

    /// <summary>
    /// Implements the fake finger detection based on hardware measurements.
    /// </summary>
    /// <param name="ffdFlag">dentifies if the acquisition matches a fake finger. It is filled in with the evaluation result only if the
    /// function is called when the power led is turned off, after a synthetic composition where the two parameters
    /// considered by the fake finger detection algorithm (i.e. the diffusion is too low compared to its natural dry
    /// value and the alignment of charging bursts is too slow) have been found to be in critical region.</param>
    /// <param name="ffdDiagnostic">This value is meaningful only if the ffdFlag is true. It indicates either a low diffusion index (1), a slow
    /// charging burst alignment (2) or both (3).</param>
    public static void HardwareFakeFingerDetection(out bool ffdFlag, out uint ffdDiagnostic)
    {
        // The native call reports the flag as an integer, and its status code goes through
        // CheckForError before the flag is converted.
        GreenbitDll.CheckForError(GreenbitDll.HardwareFakeFingerDetection(out var ffdFlagTmp, out ffdDiagnostic));
        // Any nonzero value counts as true, not only 1.
        ffdFlag = ffdFlagTmp != 0;
    }

    /// <summary>
    /// Returns the number of acquired frames and theKO ones (lost frames) during synthetic composition.
    /// </summary>
    /// <param name="acquiredFrames">The number of acquired frames, the total ones.</param>
    /// <param name="lostFrames">The number of the frames dropped for that time being.</param>
    public static void GetFrameStatistic(out uint acquiredFrames, out uint lostFrames)
    {
        // Both counts are passed on unchanged from the native call.
        GreenbitDll.CheckForError(GreenbitDll.GetFrameStatistic(out acquiredFrames, out lostFrames));
    }
}
