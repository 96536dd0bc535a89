/*
 * Wraps one EftsFile with flags for new, read-only and server files, its enrollment mode and its
 * capture profile. It also has operations to create the file, open it from a path or from bytes,
 * clean, save, close and duplicate it, with or without fingerprints.
 */
using System;
using System.Threading.Tasks;

using CyvaTro.Concrete;

using CyvaTro.Efts;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Abstract;

public interface IEftsFileInfo : IDisposable
{
    EftsFile EftsFile { get; }

    bool IsNewFile { get; set; }

    bool IsReadOnly { get; set; }

    bool IsServerFile { get; set; }

    EnrollmentMode EnrollmentMode { get; set; }

    CaptureProfile? CaptureProfile { get; set; }

    CaptureProfile CaptureProfileDefault { get; }

    Task New(EnrollmentMode enrollmentMode);

    Task OpenAsync(string fileName);

    Task OpenAsync(byte[] eftsData);

    void Clean();

    void Save();

    void Close();

    void SetFileName();
    
    void InitializeTcn();

    void Duplicate();
    
    void DuplicateWithoutFingerprints();
}
