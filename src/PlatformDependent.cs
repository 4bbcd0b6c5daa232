/*
 * Deactivates its object at start when the android flag is off; the ios flag is never checked.
 */
using UnityEngine;

public class PlatformDependent : MonoBehaviour 
{
	public bool android = true;
	public bool ios = true;

	void Start () 
	{
		if (!android) 
		{
			gameObject.SetActive(false);
		}
	}
}
