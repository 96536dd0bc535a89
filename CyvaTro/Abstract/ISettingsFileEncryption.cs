/*
 * File access contract that reads and writes byte arrays in encrypted or non-encrypted form and
 * exposes a file Extension.
 */
namespace CyvaTro.Abstract;

public interface ISettingsFileEncryption
{
    string Extension { get; }

    byte[] Read(string path);

    byte[] ReadNonEncrypted(string path);

    void Write(string path, byte[] data);

    void WriteNonEncrypted(string path, byte[] data);
}
