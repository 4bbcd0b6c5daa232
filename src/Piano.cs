/*
 * A saloon piano plays saloonTheme, or duelTheme when level.troubleTime is set, while it is
 * enabled, and pauses the music on disable. After Fall it stays dead and replays its dead
 * animation whenever it is enabled again. The static stoppedPlaying flag tells Revive whether to
 * restart the music.
 */
using UnityEngine;

public class Piano : MonoBehaviour 
{
	private Level level;

	private Animator anim;
	private bool isDead;
	
	private string currentSong = "saloonTheme";
	/// <summary>
	/// Static, so it is shared by every piano; Revive restarts the music only when it is set.
	/// </summary>
	public static bool stoppedPlaying;

	void OnEnable () 
	{
		// The first enable caches the level and animator; the dead branch relies on them having
		// been cached then.
		if (!isDead) 
		{
			level = Level.manager;
			anim = transform.GetChild(0).GetComponent<Animator>();		
			Play();
		}
		else
		{
			anim.SetTrigger("dead");
			StopPiano();
		}
	}

	void OnDisable ()
	{
		StopPiano();
	}

	void StopPiano ()
	{
		Audio.manager.Pause(currentSong);
		GameEvents.StopPiano();
		stoppedPlaying = true;
	}

	public void Play ()
	{	
		stoppedPlaying = false;
		if (level.troubleTime) 
		{
			currentSong = "duelTheme";
		}
		else
		{
			currentSong = "saloonTheme";
		}
		Audio.manager.Play(currentSong);
		anim.SetTrigger("play");
	}

	public void Revive ()
	{
		if (stoppedPlaying) 
		{
			Play();
		}
	}

	public void Fall ()
	{
		// The guard covers only the death sound; the fall sound, animation, blood and stop repeat
		// on each call.
		if (!isDead)
		{
			Audio.manager.Play("death01");
			isDead = true;
		}

		Audio.manager.Play("pianoFall");
		anim.SetTrigger("fall");
		level.DropBlood(transform.position, 0, transform.parent);

		StopPiano();
	}
}
