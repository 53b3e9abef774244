using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// Loads the goals data into GoalsData at startup (TheFirst runs it first).
/// </summary>
public class GoalsOperations : MonoBehaviour {
	
	public TextAsset xmlData;
	
	/// <summary>
	/// Reads every goal of the bundled xmlData in file order, then fills the goal slots.
	/// </summary>
	public IEnumerator loadGoalsDataXML() {
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xmlData.text);
		
		XmlNodeList nodes = xmlDoc.SelectNodes("goals/goal");
		GoalsData.GOALS_IDS = new string[nodes.Count];
		GoalsData.GOALS_DATA = new Hashtable();
		for (int i = 0; i < nodes.Count; i++) {
			XmlNode node = nodes[i];
			string id = node.Attributes.GetNamedItem("id").Value;
			
			Hashtable goalData = new Hashtable();
			goalData["run"] = node.Attributes.GetNamedItem("run").Value;
			goalData["action"] = node.Attributes.GetNamedItem("action").Value;
			goalData["type"] = node.Attributes.GetNamedItem("type").Value;
			goalData["target"] = int.Parse(node.Attributes.GetNamedItem("target").Value);
			
			GoalsData.GOALS_IDS[i] = id;
			GoalsData.GOALS_DATA[id] = goalData;
		}
		
		// The goals popup on the title reads the slots before any run has refilled them.
		GoalsData.setupCurrentGoals();
		yield break;
	}
}
