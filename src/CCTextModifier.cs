using UnityEngine;

/// <summary>
/// Base of the components that change a CCText's mesh after each rebuild, for example its vertex
/// colours. Set one as the text's Modifier.
/// </summary>
public abstract class CCTextModifier : MonoBehaviour
{
	/// <summary>
	/// Called by the text each time it is rebuilt, after its vertices and colours are filled.
	/// </summary>
	public abstract void Modify(CCText text);
}
