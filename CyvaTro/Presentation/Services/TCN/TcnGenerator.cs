/*
 * Builds a control number from "PS", the fixed location and local time to the second; the file
 * argument is ignored.
 */
using CyvaTro.Abstract;
using CyvaTro.Efts;

namespace CyvaTro.Presentation.Services.TCN;

public class TcnGenerator(string location) : ITcnGenerator
{
    private readonly string _location = location;

    public string Generate(EftsFile eftsFile)
    {
        return $"PS{_location}{DateTime.Now:yyyyMMddHHmmss}";
    }
}
