/*
 * Recolors a CCText mesh so that glyphs between a begin and an end marker character get a chosen
 * color, while the rest keep the text's own color. It walks the characters, writes four vertex
 * colors for each visible glyph, and assigns the array back to the mesh.
 */
using UnityEngine;

public sealed class CCTextMarkedColorer : CCTextModifier
{
    public Color color;

    public string beginSymbol = "[";
    public string endSymbol = "]";

    public override void Modify(CCText text)
    {
        // Only the first character of each symbol string is used, and an empty string throws here.
        char beginChar = beginSymbol[0];
        char endChar = endSymbol[0];

        Color currentColor = text.Color;
        Color[] colors = text.colors;

        for (int i = 0, j = 0, l = text.Length; i < l; ++i)
        {
            char ch = text[i];

            // j advances only for characters above space, so each visible glyph owns four
            // consecutive entries in colors.
            if (ch <= ' ') continue;

            if (ch == beginChar)
            {
                // The begin marker itself keeps the outer color and only later glyphs switch. For
                // example, in a[b]c the characters a and [ are plain, b is colored, and ] and c
                // are plain.
                colors[j + 0] = currentColor;
                colors[j + 1] = currentColor;
                colors[j + 2] = currentColor;
                colors[j + 3] = currentColor;

                currentColor = color;
            }
            else if (ch == endChar)
            {
                // The color is reset before writing, so the end marker is drawn in the outer
                // color.
                currentColor = text.Color;

                colors[j + 0] = currentColor;
                colors[j + 1] = currentColor;
                colors[j + 2] = currentColor;
                colors[j + 3] = currentColor;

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
