/* 
 * The enum class for outline color types
 * Right now enough
 **/
 
public enum FontOutlineColor {
	/// <summary>
	/// Add new colours at the end to keep the existing ordinals.
	/// </summary>
	White,
	Black
}
