using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the goals data into GoalsData at startup (TheFirst runs it first).
/// </summary>
public class GoalsOperations : MonoBehaviour {
	
	public IEnumerator loadGoalsDataXML() {
		yield break;
	}
}
