/*
 * Marks a button as selected or normal by enabling the renderer of exactly one of two child
 * objects, starting from defaultSelected in Awake and reporting the state through isSelected.
 */
using UnityEngine;

public class SelectableButton : MonoBehaviour 
{
	public GameObject normalState;
	public GameObject selectedState;

	public string id;
	
	public bool defaultSelected;
	private bool selected = false;

	private void Awake()
	{
		select(defaultSelected);
	}
	
	public void select(bool status)
	{
		selected = status;
		
		if (selected) {
			normalState.renderer.enabled = false;
			selectedState.renderer.enabled = true;
		} else {
			normalState.renderer.enabled = true;
			selectedState.renderer.enabled = false;
		}
	}
	
	public bool isSelected()
	{
		return selected;
	}
}
