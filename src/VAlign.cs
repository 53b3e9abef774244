/* 
 * The vertical alignment types
 **/
 
public enum VAlign {
	/// <summary>
	/// Values follow the numbered ordinals; append new ones after Center.
	/// </summary>
	Top,	 //0
	Bottom,	 //1
	Center	 //2
}
