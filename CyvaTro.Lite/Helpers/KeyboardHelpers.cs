using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace CyvaTro.Lite.Helpers;

/// <summary>
/// Turns the keys of the keyboard (or of the kiosk's key pad) into the text the pages type.
/// </summary>
public static class KeyboardHelpers
{
    public static bool IsNumber(Key? key)
    {
        return key is >= Key.D0 and <= Key.D9 or >= Key.NumPad0 and <= Key.NumPad9;
    }

    public static string ParseKey(Key key)
    {
        return ParseKey(key, false);
    }

    /// <summary>The text of the last key pressed, shifted when a Shift key is held; the delete text for Back; null for other keys.</summary>
    public static string ParseKey(List<Key> keys)
    {
        if (keys is null || keys.Count == 0)
        {
            return null;
        }

        var shift = keys.Contains(Key.LeftShift) || keys.Contains(Key.RightShift);

        // Only the last key is typed. The other keys only decide whether Shift is held.
        return ParseKey(keys.Last(), shift);
    }

    /// <summary>
    /// D0–D9, NumPad0–NumPad9 and A–Z are each contiguous in Key, so subtracting the first key
    /// gives the index.
    /// </summary>
    private static string ParseKey(Key key, bool shift)
    {
        if (key is >= Key.D0 and <= Key.D9)
        {
            // Shifted digits follow the US layout, indexed by digit: D0 gives ")" and D1 gives
            // "!".
            return shift ? ")!@#$%^&*("[key - Key.D0].ToString() : ((char)('0' + (key - Key.D0))).ToString();
        }

        if (key is >= Key.NumPad0 and <= Key.NumPad9)
        {
            // Number-pad digits ignore Shift.
            return ((char)('0' + (key - Key.NumPad0))).ToString();
        }

        if (key is >= Key.A and <= Key.Z)
        {
            var letter = (char)('a' + (key - Key.A));
            return (shift ? char.ToUpperInvariant(letter) : letter).ToString();
        }

        // Unlisted keys, including a Shift key alone, give null.
        return key switch
        {
            Key.OemPeriod or Key.Decimal => ".",
            Key.OemMinus or Key.Subtract => shift ? "_" : "-",
            Key.OemPlus or Key.Add => shift ? "+" : "=",
            Key.Back => Properties.Resources.AlphanumericControl_Delete,
            _ => null
        };
    }
}
