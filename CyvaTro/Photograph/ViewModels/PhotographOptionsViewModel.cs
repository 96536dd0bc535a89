/*
 * Backs the photograph options panel. It exposes optional MEF-imported photo commands (capture,
 * import, remove background, print, crop, export, scan), each paired with a Can… flag that
 * combines the command's presence, read/write state and per-button switches. The constructor fills
 * the imports from the global container, and enrollment mode can disable capture for card scans.
 */
namespace CyvaTro.Photograph.ViewModels
{
  using System;
  using System.Windows.Input;
  using System.ComponentModel.Composition;
  using System.Collections.Generic;
  using CyvaTro.Abstract;
  using CyvaTro.UI;
  using CyvaTro.UI.ViewModel;

  [Export( typeof( PhotographOptionsViewModel ) )]
  [PartCreationPolicy( CreationPolicy.NonShared )]
  public class PhotographOptionsViewModel : EnrollmentOptionsViewModel
  {
    /// <summary>
    /// Plain auto-properties with no change notification, so they only take effect when set in the
    /// constructor, before binding.
    /// </summary>
    public bool IsCaptureButtonEnabled { get; set; } = true;

    public bool IsImportButtonEnabled { get; set; } = true;

    public bool IsScanButtonEnabled { get; set; } = true;

    public PhotographOptionsViewModel()
    {
      var container = MEF.Container;
      // A null container leaves every import unset, and all the Can… flags that need a command
      // then stay false.
      container?.SatisfyImportsOnce( this );

      // Capture is disabled only when the enrollment mode restricts options by capture type and
      // the mode is a card scan. Import stays enabled either way.
      if( !EftsFileInfo.EnrollmentMode.RestrictPhotographOptionsByCaptureType )
        return;

      IsCaptureButtonEnabled = EftsFileInfo.EnrollmentMode.IsCardScan == false;
    }

    [ImportMany( "Photo Capture Front" )]
    public IEnumerable<Lazy<ICommand, IDefaultMetadata>> PhotoCaptureCommandList { get; set; }

    public ICommand PhotoCaptureFront
    {
      get
      {
        // A non-default export wins over a default one. With a default A and a non-default B, B is
        // returned. With no exports, the result is null.
        foreach( var element in PhotoCaptureCommandList )
          if( ! element.Metadata.IsDefault ) return element.Value;

        foreach( var element in PhotoCaptureCommandList )
          if( element.Metadata.IsDefault ) return element.Value;

        return null;
      }
    }

    public bool CanPhotoCaptureFront => PhotoCaptureFront != null && IsReadWrite && IsCaptureButtonEnabled;

    /// <summary>
    /// AllowDefault leaves the property null when no matching export exists, which turns the paired
    /// Can… flag false.
    /// </summary>
    [Import( "Photo Import", AllowDefault = true )]
    public ICommand PhotoImport { get; set; }

    public bool CanPhotoImport => PhotoImport != null && IsReadWrite && IsImportButtonEnabled;

    [Import( "Photo Remove Background", AllowDefault = true )]
    public ICommand PhotoRemoveBackground { get; set; }

    public bool CanRemoveBackground => PhotoRemoveBackground != null && IsReadWrite;

    [Import( "Photo Print", AllowDefault = true )]
    public ICommand PhotoPrint { get; set; }

    /// <summary>
    /// Print does not need read/write access, and neither does export.
    /// </summary>
    public bool CanPhotoPrint => PhotoPrint != null;

    [Import( "Photo Crop Page", AllowDefault = true )]
    public ICommand PhotoCropPage { get; set; }

    public bool CanPhotoCropPage => PhotoCropPage != null && IsReadWrite;

    [Import( "Photo Export", AllowDefault = true )]
    public ICommand PhotoExport { get; set; }

    public bool CanPhotoExport => PhotoExport != null;

    [Import( "Photo Scan", AllowDefault = true )]
    public ICommand PhotoScan { get; set; }

    /// <summary>
    /// Scan shares the import switch, so card-scan restrictions and import settings apply to both.
    /// </summary>
    public bool CanPhotoScan => PhotoScan != null && IsReadWrite && IsImportButtonEnabled;
  }
}
