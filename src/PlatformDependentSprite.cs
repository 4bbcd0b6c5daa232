/*
 * At start this sets the Image sprite to the android sprite and, if enabled, applies the android
 * local position and world angles; the ios fields are never read here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformDependentSprite : MonoBehaviour 
{
	public Sprite android;
	public Sprite ios;

	public bool fixPosition = false;
	public Vector3 androidPosition;
	public Vector3 iosPosition;

	public bool fixRotation = false;
	public Vector3 androidAngles;
	public Vector3 iosAngles;

	void Start () 
	{
		GetComponent<Image>().sprite = android;
		
		if (fixPosition) 
		{
			transform.localPosition = androidPosition;
		}

		if (fixRotation) 
		{
			// eulerAngles sets the world rotation, unlike localPosition above.
			transform.eulerAngles = androidAngles;
		}
	}
}
