using UnityEngine;

/// <summary>
/// A line-based text drawn as a mesh: one quad of four vertices per glyph, a glyph being any
/// character above ' '. Spaces only move the pen, and '\n' starts a new line below. Changing the
/// text, font, colour or modifier rebuilds the mesh; the Modifier, if any, then changes it.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class CCText : MonoBehaviour
{
	// Pen advance per character and line height, in local units
	private static float CHAR_WIDTH = 0.5f;
	private static float LINE_HEIGHT = 1f;

	[SerializeField]
	private string text = "";
	[SerializeField]
	private Font font;
	[SerializeField]
	private Color color = Color.white;
	[SerializeField]
	private CCTextModifier modifier;

	private Mesh textMesh;
	private Vector3[] textVertices = new Vector3[0];
	private Color[] textColors = new Color[0];
	private Vector3 minBound;
	private Vector3 maxBound;

	void Awake() {
		// A clone gets a mesh of its own rather than sharing its original's.
		textMesh = null;
		rebuild();
	}

	public string Text {
		get { return text; }
		set {
			text = value == null ? "" : value;
			rebuild();
		}
	}

	public Font Font {
		get { return font; }
		set {
			font = value;
			rebuild();
		}
	}

	/// <summary>
	/// The colour every vertex gets before the modifier runs.
	/// </summary>
	public Color Color {
		get { return color; }
		set {
			color = value;
			rebuild();
		}
	}

	public CCTextModifier Modifier {
		get { return modifier; }
		set {
			modifier = value;
			rebuild();
		}
	}

	/// <summary>
	/// Number of characters of Text, drawn or not.
	/// </summary>
	public int Length {
		get { return text.Length; }
	}

	public char this[int index] {
		get { return text[index]; }
	}

	/// <summary>
	/// Four per glyph: bottom left, bottom right, top left, top right.
	/// </summary>
	public Vector3[] vertices {
		get { return textVertices; }
	}

	/// <summary>
	/// Four per glyph, in the order of vertices. A modifier may change them and then hand them to
	/// the mesh.
	/// </summary>
	public Color[] colors {
		get { return textColors; }
	}

	public Mesh mesh {
		get {
			if (textMesh == null) textMesh = new Mesh();
			return textMesh;
		}
	}

	/// <summary>
	/// Lower corner of the box around every glyph (zero without glyphs).
	/// </summary>
	public Vector3 minBounds {
		get { return minBound; }
	}

	/// <summary>
	/// Upper corner of the box around every glyph (zero without glyphs).
	/// </summary>
	public Vector3 maxBounds {
		get { return maxBound; }
	}

	private void rebuild() {
		if (text == null) text = "";

		int glyphs = 0;
		for (int i = 0; i < text.Length; i++) {
			if (text[i] > ' ') glyphs++;
		}

		textVertices = new Vector3[glyphs * 4];
		textColors = new Color[glyphs * 4];
		int[] triangles = new int[glyphs * 6];

		// The first line's top edge sits at y = 0, and each line starts at x = 0.
		float x = 0f;
		float y = -LINE_HEIGHT;
		int j = 0;
		for (int i = 0; i < text.Length; i++) {
			char ch = text[i];
			if (ch == '\n') {
				x = 0f;
				y -= LINE_HEIGHT;
				continue;
			}
			if (ch > ' ') {
				textVertices[j + 0] = new Vector3(x, y, 0f);
				textVertices[j + 1] = new Vector3(x + CHAR_WIDTH, y, 0f);
				textVertices[j + 2] = new Vector3(x, y + LINE_HEIGHT, 0f);
				textVertices[j + 3] = new Vector3(x + CHAR_WIDTH, y + LINE_HEIGHT, 0f);

				for (int k = 0; k < 4; k++) {
					textColors[j + k] = color;
				}

				int t = j / 4 * 6;
				triangles[t + 0] = j + 0;
				triangles[t + 1] = j + 2;
				triangles[t + 2] = j + 1;
				triangles[t + 3] = j + 1;
				triangles[t + 4] = j + 2;
				triangles[t + 5] = j + 3;

				j += 4;
			}
			// Other control characters move the pen like a space.
			x += CHAR_WIDTH;
		}

		if (glyphs > 0) {
			minBound = textVertices[0];
			maxBound = textVertices[0];
			foreach (Vector3 v in textVertices) {
				minBound = Vector3.Min(minBound, v);
				maxBound = Vector3.Max(maxBound, v);
			}
		} else {
			minBound = Vector3.zero;
			maxBound = Vector3.zero;
		}

		Mesh m = mesh;
		m.Clear();
		m.vertices = textVertices;
		m.colors = textColors;
		m.triangles = triangles;

		if (modifier != null) {
			modifier.Modify(this);
		}
	}
}
