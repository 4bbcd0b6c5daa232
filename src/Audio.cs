/*
 * Audio is a singleton that plays sounds by name. Awake collects the AudioSource of each child,
 * and Play, Pause and Stop act on every source whose GameObject name matches. Play first swaps
 * generic names for random variants. Starting the saloon theme runs a timer that unlocks an
 * achievement after 30 one-second steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Audio : MonoBehaviour {

    public static Audio manager;
    public List<AudioSource> audioList;

    bool musicPlaying;
    static int musicTime;
    int lastWomanScream;
    AudioSource clipToFade;

    void Awake ()
    {
        // Other scripts reach the sounds through this static reference.
        manager = GetComponent<Audio>();

        for (int i = 0; i < transform.childCount; i++)
        {
            // Children are added in hierarchy order, and a child's GameObject name becomes its
            // lookup key.
            audioList.Add(transform.GetChild(i).GetComponent<AudioSource>());
        }
    }
	public void Play (string audioClipName)
    {
        if(audioClipName == "saloonTheme")
        {
            // Each start of the saloon theme resets the listening count and restarts the timer.
            musicTime = 0;

            musicPlaying = true;
            // The string form of StopCoroutine matches the string-started coroutine, so a restart
            // leaves only one timer running.
            StopCoroutine("MusicTimer");
            StartCoroutine("MusicTimer");
        }

        if (audioClipName == "fart")
        {
            // An integer Range of 1 to 4 yields fart01 to fart03. The branches below follow the
            // same pattern, for example ricochet00 to ricochet04.
            audioClipName = "fart0" + Random.Range(1, 4);
        }
        if (audioClipName == "horse")
        {
            audioClipName = "horse0" + Random.Range(1, 3);
        }
        if(audioClipName == "ricochet")
        {
            audioClipName = "ricochet0" + Random.Range(0, 5);
        }
		if(audioClipName == "manHit")
		{
			audioClipName = "manHit0" + Random.Range(1, 5);
		}
		if(audioClipName == "death")
		{
			// Rolls 0–4 map to death01 to death05 and 5–7 to manHit01 to manHit03. Both 8 and 9
			// fall through to manHit04, giving it two chances in ten.
			int scream = Random.Range(0, 10);

			if(scream == 0)
			{
				audioClipName = "death01";
			}
			else if(scream == 1)
			{
				audioClipName = "death02";
			}
			else if(scream == 2)
			{
				audioClipName = "death03";
			}
			else if(scream == 3)
			{
				audioClipName = "death04";
			}
			else if(scream == 4)
			{
				audioClipName = "death05";
			}
			else if(scream == 5)
			{
				audioClipName = "manHit01";
			}
			else if(scream == 6)
			{
				audioClipName = "manHit02";
			}
			else if(scream == 7)
			{
				audioClipName = "manHit03";
			}
			else
			{
				audioClipName = "manHit04";
			}
		}
		if(audioClipName == "scared")
		{
			int scream = Random.Range(0, 4);

			if(scream == 0)
			{
				audioClipName = "scared01";
			}
			else if(scream == 1)
			{
				audioClipName = "scared02";
			}
			else if(scream == 2)
			{
				audioClipName = "scared03";
			}
			else
			{
				audioClipName = "scared04";
			}
		}
        if(audioClipName == "wScared")
        {
            int scream = Random.Range(0, 2);

            // Rerolling until the pick differs from the last one makes the two clips strictly
            // alternate. Since lastWomanScream starts at 0, the first call plays wScared02.
            while(scream == lastWomanScream)
            {
                scream = Random.Range(0, 2);
            }

            lastWomanScream = scream;

            if (scream == 0)
            {
                audioClipName = "wScared01";
            }
            else
            {
                audioClipName = "wScared02";
            }
        }

        // Every matching source plays, so duplicate names all sound at once. An unmatched name
        // plays nothing.
        for (int i = 0; i < audioList.Count; i++)
        {
            if (audioList[i].name == audioClipName)
            {
                audioList[i].Play();
            }
        }
    }
    public void Pause(string audioClipName)
    {
        for (int i = 0; i < audioList.Count; i++)
        {
            if (audioList[i] != null && audioList[i].name == audioClipName)
            {
                audioList[i].Pause();
            }
        }
    }
    public void Stop(string audioClipName)
    {
        for (int i = 0; i < audioList.Count; i++)
		{
			if (audioList[i] != null && audioList[i].name == audioClipName)
            {
                audioList[i].Stop();
            }
        }
    }

    IEnumerator MusicTimer()
    {
        // musicTime is static and counts whole seconds. The loop exits at 30 or as soon as
        // musicPlaying turns false.
        while(musicPlaying && musicTime < 30) //Espera 30 segundos para considerar a música como completa
        {
            yield return new WaitForSeconds(1);
            
            musicTime++;

            if (musicTime >= 30)
            {
                // Reaching 30 seconds unlocks an achievement once per timer run.
                Achievements.Unlock("CgkIvvXpy9MQEAIQFw", null, 100);

                Debug.Log("Listened to the piano");

                musicPlaying = false;

                break;
            }
            if(musicPlaying == false)
            {
                break;
            }
        }

        if (musicTime >= 30)
        {
            musicTime = 0;

            musicPlaying = false;
        }
    }
}
