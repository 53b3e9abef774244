/*
 * Shows one upgrade bar segment as lit or unlit by activating one of its two child objects and
 * deactivating the other.
 */
using UnityEngine;

public class UpgradeBarPiece : MonoBehaviour
{
	public GameObject normalGo;
    public GameObject enabledGo;
    
    public void enable(bool status)
    {
        if(status)
        {
            enabledGo.SetActive(true);
            normalGo.SetActive(false);
        }
        else
        {
            enabledGo.SetActive(false);
            normalGo.SetActive(true);
        }
    }
}
