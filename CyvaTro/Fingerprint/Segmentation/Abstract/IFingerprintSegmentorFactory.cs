namespace CyvaTro.Fingerprint.Segmentation.Abstract
{
    /// <summary>
    /// Returns a single segmentor; the implementation prefers real segmentors over null objects.
    /// </summary>
    public interface IFingerprintSegmentorFactory
    {
        /// <summary>
        /// Obtém o objeto de segmentação de digitais.
        /// </summary>
        /// <returns>Objeto de segmentação de digitais.</returns>
        ISegmentor Create();
    }
}
