/// <summary>
/// Four members, implicitly numbered zero to three in declaration order.
/// </summary>
public enum DeathType {
	
	Collide,
	FallForward,
	FallLeft,
	FallRight
}
