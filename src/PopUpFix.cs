/*
 * Switches the popup straight back off whenever it is enabled, unless MainUI reports that weapon
 * info is showing.
 */
using UnityEngine;

public class PopUpFix : MonoBehaviour 
{	
	void OnEnable ()
	{
		if (!MainUI.manager.isShowingWeaponInfo) 
		{
			gameObject.SetActive(false);
		}
	}
}
