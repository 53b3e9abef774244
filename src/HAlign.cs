/* 
 * The horizontal alignment types
 **/
 
public enum HAlign {
	/// <summary>
	/// Values follow the numbered ordinals; append new ones after Center.
	/// </summary>
	Left,	//0
	Right,	//1
	Center	//2
}
