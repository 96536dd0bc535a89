// Stand-in for the Topaz SDK's internal Signature class and EncryptionModes, which no package registry serves.
// The program reaches its non-public members by reflection (TopazSignatureExtension). This stand-in reads an
// unencrypted SigString (hex of the text "points, strokes, 'x y' per point, first point of each stroke") into strokes.
// The SDK's SigString encryption is not reproduced: a string that does not read as plain text gives no points.
using System.Globalization;
using System.Text;

namespace Topaz
{
    public enum EncryptionModes
    {
        None,
        SigString
    }

    public class Signature
    {
        private int CompressionMode;
        private bool AutoKeyStarted;
        private EncryptionModes _encryptionMode;
        private readonly List<byte> _autoKeyData = new List<byte>();
        private readonly List<List<(int X, int Y)>> _strokes = new List<List<(int X, int Y)>>();

        internal Signature()
        {
        }

        private void SetEncryptionMode(EncryptionModes encryptionMode) => _encryptionMode = encryptionMode;

        private bool SetSigString(string sigString)
        {
            _strokes.Clear();
            try
            {
                var bytes = Enumerable.Range(0, sigString.Length / 2).Select(i => Convert.ToByte(sigString.Substring(i * 2, 2), 16)).ToArray();
                var lines = Encoding.ASCII.GetString(bytes).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                var numPoints = int.Parse(lines[0], CultureInfo.InvariantCulture);
                var numStrokes = int.Parse(lines[1], CultureInfo.InvariantCulture);
                var points = lines.Skip(2).Take(numPoints).Select(l => l.Split(' ')).Select(p => (int.Parse(p[0], CultureInfo.InvariantCulture), int.Parse(p[1], CultureInfo.InvariantCulture))).ToList();
                var starts = lines.Skip(2 + numPoints).Take(numStrokes).Select(l => int.Parse(l, CultureInfo.InvariantCulture)).Append(numPoints).ToList();
                if (points.Count != numPoints || starts.Count != numStrokes + 1)
                    throw new FormatException();
                for (var stroke = 0; stroke < numStrokes; stroke++)
                    _strokes.Add(points.GetRange(starts[stroke], starts[stroke + 1] - starts[stroke]));
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException)
            {
                _strokes.Clear();
                return false;
            }
        }

        private int TotalPoints() => _strokes.Sum(s => s.Count);

        private void AutoKeyStart()
        {
            _autoKeyData.Clear();
            AutoKeyStarted = true;
        }

        private void AutoKeyFinish() => AutoKeyStarted = false;

        private void SetAutoKeyData(string keyData) => _autoKeyData.AddRange(Encoding.ASCII.GetBytes(keyData));

        private void SetAutoKeyData(byte[] keyData) => _autoKeyData.AddRange(keyData);

        private int NumberOfStrokes() => _strokes.Count;

        private int NumberOfPointsInStroke(int stroke) => _strokes[stroke].Count;

        private int GetPointXValue(int stroke, int point) => _strokes[stroke][point].X;

        private int GetPointYValue(int stroke, int point) => _strokes[stroke][point].Y;
    }
}
