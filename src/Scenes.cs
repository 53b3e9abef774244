/*
 * Holds scene names and maps each ScenesList value to its name. getScene returns null for any
 * value the switch does not handle.
 */
using UnityEngine;

public class Scenes : MonoBehaviour {

    #region Public constants

    public static string THE_FIRST     = "TheFirst";
	public static string GAME   	   = "GameScene";
	public static string CHOOSE_HERO   = "ChooseHeroScene";
    #endregion

    #region Public methods
    public static string getScene(ScenesList type)
	{
		string ret = null;
		switch(type)
		{
		case ScenesList.THE_FIRST:
			ret = THE_FIRST;
			break;
		case ScenesList.GAME:
			ret = GAME;
			break;
		case ScenesList.CHOOSE_HERO:
			ret = CHOOSE_HERO;
			break;
		}
		return ret;
	}
    #endregion
	
}
