/// <summary>
/// Three members, implicitly numbered zero to two in declaration order.
/// </summary>
public enum CherryType {
	
	RED,
	YELLOW,
    GREEN
}
