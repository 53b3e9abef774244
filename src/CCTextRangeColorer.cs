using UnityEngine;

/// <summary>
/// Colors each visible glyph whose character code lies in an inclusive range, A through Z by
/// default, with a chosen color. Other glyphs keep the text's color, and the four vertex colors per
/// glyph are written back to the mesh.
/// </summary>
public sealed class CCTextRangeColorer : CCTextModifier
{
    public Color color;

    public string rangeBeginSymbol = "A";
    public string rangeEndSymbol   = "Z";

    public override void Modify(CCText text)
    {
        // Only the first character of each symbol is read; an empty string throws.
        char beginChar = rangeBeginSymbol[0];
        char endChar   = rangeEndSymbol[0];

        Color currentColor = text.Color;
        Color[] colors = text.colors;

        for (int i = 0, j = 0, l = text.Length; i < l; ++i)
        {
            char ch = text[i];

            if (ch <= ' ') continue;

            // This compares char codes, so with the defaults Q is colored but q and 7 are not. If
            // the begin symbol sorts after the end symbol, no glyph matches.
            if (beginChar <= ch && ch <= endChar)
            {
                colors[j + 0] = color;
                colors[j + 1] = color;
                colors[j + 2] = color;
                colors[j + 3] = color;
            }
            else
            {
                colors[j + 0] = currentColor;
                colors[j + 1] = currentColor;
                colors[j + 2] = currentColor;
                colors[j + 3] = currentColor;
            }

            j += 4;

        }

        text.mesh.colors = colors;
    }
}
