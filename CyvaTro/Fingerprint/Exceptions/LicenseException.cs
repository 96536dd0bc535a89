/*
 * Defines a separate exception type that callers can catch on its own; each constructor passes its
 * arguments straight to Exception.
 */
using System;

namespace CyvaTro.Fingerprint.Exceptions
{
  public class LicenseException : Exception
  {
    public LicenseException() : base() { }

    public LicenseException(string message) : base(message) { }

    public LicenseException(string message, Exception inner) : base(message, inner) { }
  }
}
