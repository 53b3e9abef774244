/// <summary>
/// Three members; TitleMain shows a bonus for any value but NO_MELONS_YET.
/// </summary>
public enum BonusState {
	
	NO_MELONS_YET,
	GET_MELONS,
	RESET
}
