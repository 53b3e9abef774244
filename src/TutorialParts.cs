/*
 * Six members, implicitly numbered zero to five in declaration order.
 */
using UnityEngine;

public enum TutorialParts {
	
	WELCOME,
	GO_LEFT,
	GO_RIGHT,
	JUMP,
	MELON,
	ENDING
}
