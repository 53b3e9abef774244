/// <summary>
/// Three members, implicitly numbered zero to two in declaration order.
/// </summary>
public enum ScenesList {
	
	THE_FIRST,
	GAME,
	CHOOSE_HERO
}
