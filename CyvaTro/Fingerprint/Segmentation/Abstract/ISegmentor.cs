using System.ComponentModel.Composition;
using System.Drawing;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Fingerprint.Segmentation.Abstract
{
    /// <summary>
    /// Every class implementing this interface is exported as ISegmentor by MEF without its own
    /// Export attribute, so the factory's ImportMany discovers it.
    /// </summary>
    [InheritedExport]
    public interface ISegmentor
    {
        /// <summary>
        /// Segmentar dedos de uma imagem de Slap.
        /// </summary>
        /// <param name="annotations">Informações de anotações da imagem.</param>
        /// <param name="fingerPosition">Posição de dedos do slap da imagem.</param>
        /// <param name="rawData">Imagem em bytes.</param>
        /// <param name="size">Dimensões em pixels da imagem.</param>
        /// <returns>Imagens segmentadas dos dedos presentes na imagem.</returns>
        FingerprintSegment[] SegmentSlap(Annotations annotations, FingerPosition fingerPosition, byte[] rawData, Size size);
    }
}
