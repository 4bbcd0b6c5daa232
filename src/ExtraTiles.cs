/*
 * Randomly shows or hides the first child tile, each outcome equally likely.
 */
using UnityEngine;

public class ExtraTiles : MonoBehaviour {

	void Awake () {
		int random = Random.Range(0, 2);

		if (random == 0) {
			transform.GetChild(0).gameObject.SetActive(true);
		} else {
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}
	
}
