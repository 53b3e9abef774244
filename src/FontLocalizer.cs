/*
 * Keeps the scene's font and text materials on one static instance, which callers such as
 * BonusPopup read through the static getters; the first instance to wake is the one they read.
 */
using UnityEngine;

/// <summary>
/// Singleton holding the font and the text materials of the scene, set in the inspector.
/// </summary>
public class FontLocalizer : MonoBehaviour {
	public static FontLocalizer instance;
	
	public Font font;
	public Material shadowMaterial;
	public Material outlineWhiteMaterial;
	public Material outlineBlackMaterial;
	public Material smoothMaterial;
	
	void Awake() {
		// A later instance only logs and leaves instance unchanged.
		if (instance) {
			print("Only one instance of the FontLocalizer script in a scene is allowed");
			return;
		}
		instance = this;
	}
	
	public static Font getFont() {
		return instance.font;
	}
	
	public static Material getShadow() {
		return instance.shadowMaterial;
	}
	
	public static Material getOutline(FontOutlineColor color) {
		if (color == FontOutlineColor.White) {
			return instance.outlineWhiteMaterial;
		}
		// Any colour other than White gets the black outline.
		return instance.outlineBlackMaterial;
	}
	
	public static Material getSmooth() {
		return instance.smoothMaterial;
	}
}
