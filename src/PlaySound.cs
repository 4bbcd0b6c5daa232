/*
 * Plays a clip once after delayTime: always when randomChance is 0, and with a one-in-n chance
 * when it is above 1.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour 
{
	public string nightAudioClipName;
	public string audioClipName;
	public int randomChance;
	public float delayTime;
	private int random;

	void Start () 
	{
		Invoke ("Play", delayTime);
	}

	void Play()
	{
		if (randomChance == 0) 
		{
			Audio.manager.Play(audioClipName);
		}
		else
		{
			if (randomChance > 1) 
			{
				// For 5, the roll gives 0 to 4, so the clip plays one time in five. For 1 or a
				// negative value, random keeps its default of 0 and the clip plays.
				random = Random.Range(0, randomChance);
			}

			if (random == 0) 
			{
				Audio.manager.Play(audioClipName);
			}
		}
	}
}
