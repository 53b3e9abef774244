/*
 * Shades text with a vertical gradient that runs from bottomColor at the lowest point of its
 * bounds to topColor at the highest, computed per glyph vertex.
 */
using UnityEngine;

public sealed class CCTextVerticalColorer : CCTextModifier
{
    public Color topColor = Color.white;
    public Color bottomColor = Color.red;

    public override void Modify(CCText text)
    {
        float minY = text.minBounds.y;
        // Reciprocal of the text height. For example, bounds from y -1 to 3 give kY 0.25, so a
        // vertex at y 1 gets a lerp factor of 0.5.
        float kY = 1f / (text.maxBounds.y - minY);

        Vector3[] vertices = text.vertices;

        Color[] colors = text.colors;

        for (int i = 0, j = 0, l = text.Length; i < l; ++i)
        {
            char ch = text[i];

            if (ch <= ' ') continue;

            // Vertices 0 and 1 share the color taken from vertex 0, and vertices 2 and 3 share the
            // color from vertex 2.
            Color bl = Color.Lerp(
                bottomColor, topColor, (vertices[j + 0].y - minY) * kY);

            Color tl = Color.Lerp(
                bottomColor, topColor, (vertices[j + 2].y - minY) * kY);

            colors[j + 0] = bl;
            colors[j + 1] = bl;
            colors[j + 2] = tl;
            colors[j + 3] = tl;
            j += 4;
        }

        text.mesh.colors = colors;
    }
}
