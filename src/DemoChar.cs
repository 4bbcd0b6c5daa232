/*
 * Runs a scripted level character that registers itself with Level.manager and plays a repeating
 * animation and sound. If causeDamage is set, it repeatedly hits any target standing on the tile
 * under its third child. Taking damage removes it from the level's lists and can return its tile
 * to the free set.
 */
using UnityEngine;

public class DemoChar : MonoBehaviour
{
	public bool causeDamage;
	int lifeCount = 1;
	public Animator anim;
	public string animationTrigger = "attack";
	public string audioClipName = string.Empty;
	public bool setTileFree = true;
	public float animationInterval = 1.5f;
	public bool isMale = true;
	public bool isMounted;
	public bool timedAnimation;
	public bool hasBullet;

	int birthLevel;
	bool playAudio = true;

	void OnEnable()
	{
		playAudio = true;
	}

	void OnDisable()
	{
		playAudio = false;
	}

	void Start()
	{
		Level.manager.demoCharactersList.Add(transform);
		birthLevel = Level.manager.levelCount;



		if (timedAnimation)
		{
			if (!isMounted)
			{
				anim = transform.GetChild(0).GetComponent<Animator>();
			}
			else
			{
				anim = transform.GetChild(0).GetChild(0).GetComponent<Animator>();
			}

			// Both repeats first run after animationInterval and then every twice that interval;
			// for example, 1.5 s gives a first call at 1.5 s and then one every 3 s.
			InvokeRepeating("Idle", animationInterval, animationInterval * 2);
		}
		if (causeDamage)
		{
			InvokeRepeating("Attack", animationInterval, animationInterval * 2);

		}
	}

	void Attack()
	{
		if (lifeCount > 0)
		{
			Vector3 atkPosition = transform.GetChild(2).position;
			// To avoid columns
			if (!Level.manager.freeTiles.Contains(atkPosition))
			{
				for (int i = 0; i < Level.manager.targetList.Count; i++)
				{
					if (Level.manager.targetList[i].position == atkPosition)
					{
						Character.controller.Hit(Level.manager.targetList[i], transform, 1, audioClipName, null, 0);
					}
				}
			}



		}

	}

	void Idle()
	{
		if (lifeCount > 0)
		{
			if (anim != null)
			{
				anim.SetTrigger(animationTrigger);

			}

			if (Level.manager.levelCount == birthLevel && playAudio)   // If we cross levels we do not want to play this demochar sound
			{
				Audio.manager.Play(audioClipName);
			}
			if (hasBullet && GetComponent<Animation>() != null)
			{
				GetComponent<Animation>().Play();
			}
		}
	}
	public void TakeDamage(int damageAmount)
	{

		// lifeCount starts at 1, so one point of damage stops Attack and Idle from doing anything,
		// although their repeats keep being invoked.
		lifeCount -= damageAmount;
		anim.SetTrigger("fall");
		if (isMale)
		{
			Audio.manager.Play("death");
		}
		else
		{
			Audio.manager.Play("wDeath01");
		}
		// dropBlood
		Level.manager.DropBlood(transform.position, 1, null);
		Level.manager.demoCharactersList.Remove(transform);
		Level.manager.targetList.Remove(transform);
		if (setTileFree)
		{
			Level.manager.freeTiles.Add(transform.position);
		}
	}


}
