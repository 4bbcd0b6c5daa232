/*
 * Adds its transform to Level.manager.poster at start, so Level.manager has to be assigned by
 * then.
 */
using UnityEngine;

public class PosterTrigger : MonoBehaviour 
{
	void Start () 
	{
		Level.manager.poster.Add(transform);
	}
}
