using System.Globalization;
using UnityEngine;

public static class Help
{
    /// <summary>
    /// Reads six hex digits (RRGGBB) from the string starting at startIndex, e.g.
    /// ParseColor("ff8000", 0, 0.5f) is orange at half alpha.
    /// </summary>
    public static Color ParseColor(string hex, int startIndex, float alpha)
    {
        int r = int.Parse(hex.Substring(startIndex, 2), NumberStyles.HexNumber);
        int g = int.Parse(hex.Substring(startIndex + 2, 2), NumberStyles.HexNumber);
        int b = int.Parse(hex.Substring(startIndex + 4, 2), NumberStyles.HexNumber);
        return new Color(r / 255f, g / 255f, b / 255f, alpha);
    }
}
