/*
 * A shared MEF part that returns the first imported IWebCam as the default camera. Which export
 * counts as first follows MEF's order, and with no exports, reading WebCamera throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using CyvaTro.Photograph.Abstract;

namespace CyvaTro.Photograph.Factory;

[Export(typeof(IWebCameraFactory))]
[PartCreationPolicy(CreationPolicy.Shared)]
internal class WebCameraFactory : IWebCameraFactory
{
  [ImportMany(typeof(IWebCam))]
  public IEnumerable<IWebCam> WebCams { get; set; }

  public IWebCam WebCamera
  {
    get
    {
      if(WebCams.Any())
        return WebCams.First();

      throw new InvalidOperationException( "The default web camera was missing" );
    }
  }
}
