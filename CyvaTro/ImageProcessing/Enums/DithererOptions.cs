/*
 * Lists the dithering methods a caller can choose, split into error-diffusion and ordered
 * (threshold-pattern) groups, each with a Display name that shows its group and method to users.
 */
using System.ComponentModel.DataAnnotations;

namespace CyvaTro.ImageProcessing.Enums;

public enum DithererOptions
{
    /// <summary>
    /// None comes first, so it is the enum's default value (0) and means that no dithering is
    /// chosen.
    /// </summary>
    [Display(Name = "No Dithering")]
    None,

    // Diffusion
    [Display(Name = "Diffusion - Floyd Steinberg")]
    FloydSteinberg,

    [Display(Name = "Diffusion - Jarvis Judice Ninke")]
    JarvisJudiceNinke,

    [Display(Name = "Diffusion - Stucki")]
    Stucki,

    [Display(Name = "Diffusion - Burkes")]
    Burkes,

    [Display(Name = "Diffusion - Sierra 3")]
    Sierra3,

    [Display(Name = "Diffusion - Sierra 2")]
    Sierra2,

    [Display(Name = "Diffusion - Sierra Lite")]
    SierraLite,

    [Display(Name = "Diffusion - Stevenson Arce")]
    StevensonArce,

    [Display(Name = "Diffusion - Atkinson")]
    Atkinson,

    // Ordered
    [Display(Name = "Ordered - Bayer 2x2")]
    Bayer2x2,

    [Display(Name = "Ordered - Bayer 3x3")]
    Bayer3x3,

    [Display(Name = "Ordered - Bayer 4x4")]
    Bayer4x4,

    [Display(Name = "Ordered - Bayer 8x8")]
    Bayer8x8,

    [Display(Name = "Ordered - Dotted Halftone")]
    DottedHalftone,

    [Display(Name = "Ordered - Blue Noise")]
    BlueNoise,
}
