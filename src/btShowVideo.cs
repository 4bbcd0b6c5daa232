/*
 * Controls one rewarded-video button, whose public flags choose the reward. The button is shown
 * only when Heyzap reports a rewarded video ready. ShowVideo plays the video, stops the game timer
 * and registers a listener that grants the reward when the video completes. The first true flag
 * among doubleGold, newQuests, revive and goldChest decides the reward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using Heyzap;

public class btShowVideo : MonoBehaviour
{	
	private bool testMode = false;

	public bool doubleGold;
	public bool newQuests;
	public bool revive;
	public bool goldChest;

	[Header("Only for SecondChance screen")]
	public bool isBigButton;
	public GameObject bigButton;

	private void OnEnable()
	{
		bool enableAds = true;

		// The new-quests button stays hidden until the game is over.
		if (newQuests && !Game.manager.isOver)
		{HideButton();}
		else
		{
			if (HZIncentivizedAd.IsAvailable()&& enableAds != false)
			{
				ShowButton();	
			}
			else
			{
				HideButton();
			}
		}
		
	}

	void HideButton()
	{
		GetComponent<Image>().enabled = false;
		GetComponent<Button>().enabled = false;
		transform.GetChild(0).gameObject.SetActive(false);
	}
	void ShowButton()
	{
		// On the small revive button, a balance below the revive cost activates bigButton and
		// hides this one.
		if (!isBigButton && revive && Stats.manager.totalBankBalance < Parameters.reviveCost)
		{
			bigButton.SetActive(true);
			HideButton();
		}
		else
		{
			GetComponent<Image>().enabled = true;
			GetComponent<Button>().enabled = true;
			transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	public void ShowVideo()
	{
		if (HZIncentivizedAd.IsAvailable() )
		{
				if (testMode == true)
				{
					HeyzapAds.ShowMediationTestSuite();
				}
				else
				{
					AdManager.ShowRewardedVideo();
				}
			Game.manager.stopTimer = true;

			// On a completed view the listener grants the reward, fetches the next video and
			// deactivates the button. An incomplete view only logs.
			HZIncentivizedAd.AdDisplayListener listener = (adState, adTag) =>
			{
				if (adState.Equals("incentivized_result_complete"))
				{
					if (doubleGold)
					{
						Debug.Log("Video reward: double gold");
						// Invoke finds DoubleGold and NewQuests by name after the delay, so
						// renaming those methods stops the reward without an error.
						Invoke("DoubleGold", 3f);
					}
					else if (newQuests)
					{
						Debug.Log("Video reward: new quests");
						Missions.manager.SortQuests();
						Invoke("NewQuests", 1f);
					}
					else if (revive)
					{
						Debug.Log("Video reward: Second Chance");
						Game.manager.ShowSecondChanceConfirmation();
						Stats.manager.revivedWithVideo = true;
					}
					else if (goldChest)
					{
						Game.manager.ChestReward();
					}

					AdManager.LoadRewardVideo();
					gameObject.SetActive(false);
				}
				if (adState.Equals("incentivized_result_incomplete"))
				{
					Debug.Log("Video incompleto");
				}
			};
			HZIncentivizedAd.SetDisplayListener(listener);
		
		}
		else
		{
			HideButton();
		}
	}
	void DoubleGold()
	{
		// Passes the current rewards to ChangeBalance again, then saves the stats.
		Stats.manager.ChangeBalance(Stats.manager.rewards);
		Stats.manager.SaveStats();

		Analytics.CustomEvent("rewarded_videos", new Dictionary<string, object>
	{
		{ "double_gold", true }
	});
	}
	void NewQuests()
	{
		Missions.manager.SetQuests();

		Analytics.CustomEvent("rewarded_videos", new Dictionary<string, object>
	{
		{ "new_quests", true }
	});
	}
}
