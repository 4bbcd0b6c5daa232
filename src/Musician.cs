/*
 * A band musician plays one part of the level's song, chosen by instrument and
 * Level.manager.songNumber. It pauses the music while the player is inside, turns toward the
 * player's tile at a random steady interval, and on Fall stops playing, bleeds and frees its tile.
 */
using UnityEngine;
using System.Collections;

public class Musician : MonoBehaviour 
{
	[Range (0, 2)] public int instrument;

	private Animator animator;
	/// <summary>
	/// 1 while alive and 0 after Fall; it gates LookPlayer and Fall so the death runs only once.
	/// </summary>
	private int lifeCount = 1;

	private string songName;
	private bool isPaused;

	private Vector3 	rotateLeft 		= new Vector3 (0, 90, 0),			    rotateRight = new Vector3 (0, -90, 0),
						rotateFront 	= new Vector3 (0, 180, 0),				rotateBack = new Vector3 (0, 0, 0);	
						
	private int rotationSpeed = 5;


	void Start ()
	{
		animator = transform.GetChild(0).GetComponent<Animator>();

		// Song 0 uses the tapatio parts; any other number uses the cucaracha parts.
		if (Level.manager.songNumber == 0)
		{
			if (instrument == 0) 
			{
				songName = "tapatioGuitarBase";
			}

			if (instrument == 1) 
			{
				songName = "tapatioGuitarSolo";
			}

			if (instrument == 2) 
			{
				songName = "tapatioTrumpet";
			}
		}
		else
		{
			if (instrument == 0) 
			{
				songName = "cucarachaGuitarBase";
			}
			
			if (instrument == 1) 
			{
				songName = "cucarachaGuitarSolo";
			}
			
			if (instrument == 2) 
			{
				songName = "cucarachaTrumpet";
			}
		}

		Audio.manager.Play(songName);

		// One random value serves as both the first delay and the repeat period, so each musician
		// turns on its own steady beat of 0.5 to 1 s.
		float nextLook = Random.Range(0.5f, 1f);
		InvokeRepeating("LookPlayer", nextLook, nextLook);
	}

	void LookPlayer ()
	{
		if (lifeCount > 0) 
		{
			// isPaused keeps Pause and Play from being sent again on every tick.
			if (Character.controller.isInside && !isPaused)
			{
				Audio.manager.Pause(songName);
				isPaused = true;
			}
			else if (!Character.controller.isInside && isPaused)
			{
				Audio.manager.Play(songName);
				isPaused = false;
			}

			var playerPosition = Character.controller.currentPlayerTile;	
			// When the x values match exactly, the musician faces back or front by comparing z;
			// otherwise a player at a greater x gives the 90° turn and a smaller x gives the −90°
			// one.
			if (playerPosition.x == transform.position.x)
			{
				if (playerPosition.z > transform.position.z) 
				{
					StartCoroutine(Rotate(rotateBack));
				}
				else
				{
					StartCoroutine(Rotate(rotateFront));
				}
			}
			else if (playerPosition.x > transform.position.x) 
			{
				StartCoroutine(Rotate(rotateLeft));
			}
			else
			{
				StartCoroutine(Rotate(rotateRight));
			}
		}
	}
	
	IEnumerator Rotate (Vector3 newRotation, int shootDir = 0, bool move = false)
	{
		// Turns at 2500 degrees per second. RotateTowards clamps at the target, so the rotation
		// ends up exactly equal and the loop stops. Each LookPlayer tick starts a new coroutine.
		while (transform.rotation != Quaternion.Euler(newRotation))
		{
			yield return 0;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(newRotation), rotationSpeed * 500 * Time.deltaTime);		
		}
	}

	public void Fall ()
	{
		if (lifeCount > 0)
		{
			Audio.manager.Play("death");	
			animator.SetTrigger("fall");
			Audio.manager.Stop(songName);
			lifeCount = 0;
			Level.manager.DropBlood(transform.position, 1, transform.parent);
			// Takes the musician out of the target list and returns its position to the free
			// tiles.
			Level.manager.targetList.Remove(transform);
			Level.manager.freeTiles.Add(transform.position);
			Audio.manager.Play("ayCaramba01");
		}
	}

	void OnDestroy ()
	{
		// Stops the song even when the object is destroyed without falling.
		Audio.manager.Stop(songName);
	}
}
