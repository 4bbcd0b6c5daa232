/*
 * Drives the gameplay scene's menus and HUD, and MainUI.manager gives other scripts the latest
 * instance, set in Awake. Start applies each saved setting, tries one automatic Google Play Games
 * login per run and may schedule a weekly mission reminder. Button handlers then start the match,
 * open settings, the quests and stats papers and the service UIs, while Update maps keys, a
 * joystick button and horizontal swipes onto the same actions. Settings live in PlayerPrefs, where
 * 0, the value of an unset key, is each setting's default, and the static counters startCount and
 * adTimer outlive scene reloads to pace interstitials.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using System;

using Assets.SimpleAndroidNotifications;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Quests;

public class MainUI : MonoBehaviour {

	[Header("Panels")]
	public GameObject menuButtons;
	public GameObject characterButton;
	public GameObject panelHUD;
	public GameObject panelMenu;
	public GameObject panelQuests;
	public GameObject panelStats;
	public GameObject panelSettings;
	public GameObject panelWanted;
	public GameObject panelExit;

	public GameObject windowTutorialGift;
    public GameObject windowTutorial01;
    public GameObject windowTutorial02;
	public GameObject windowTutorial03;
	public GameObject windowStation;
	public GameObject secondChanceConfirmation;
	
	[Header("Other UI components")]
	public UnityEngine.GameObject attackButton;
    public UnityEngine.GameObject questsButton;
	public Image pauseIcon;
	public Sprite[] pauseIcons = new Sprite[2];
	public GameObject comboMeter;
	public GameObject giftReward;
	public Text giftRewardText;

	[Header("Banners")]
	public Animation duelBanner;
	public Animation copsBanner;

	[Header("Settings")]
	public Transform btBlood;
	public Transform btNotifications;
	public Transform btAudio;
	public Transform btShadows;
	public Transform btControls;
	public Text leaderboardInfo;
	public static MainUI manager;
	private bool isShowingSettings = false;
	public bool isShowingWeapons = false;
	public bool isShowingWeaponInfo = false;
	
	/// <summary>
	/// Static, so both survive scene reloads within one run: StartGame increments both, and Restart
	/// resets adTimer and copies startCount into lastTrial.
	/// </summary>
	public static int startCount;
	public static int adTimer;

	private TimeSpan nextMissionNotification;
	private int notificationDays;

    /// <summary>
    /// Static, so the automatic login is tried once per run, and isAuthenticated keeps the last
    /// known result across reloads.
    /// </summary>
    public static bool hadChanceToLogin = false;
    public static bool isAuthenticated = false;

	public GameObject recordButton;
	private bool isReadyForRecording;
	public GameObject serviceButtons;
	public GameObject btAuthenticate;

	public bool isShowingTutorialGift = false;
	public Vector2 startPos, direction;
	public bool directionChosen = false;

	public bool showingPapers =  false;

	private bool isShowingExit = false;
	private int missionNotificationId = 1;
	public static int lastTrial;
	private int startedGames;
		
	//new controls
	public Image attackButtonImage;
	public Sprite onSprite;
	public Sprite offSprite;

	bool showingWantedPoster = false;
	bool showingQuests = false;

	public Transform papers;
	/// <summary>
	/// Which paper is up: 0 none, 1 quests, 2 stats. ShowQuests and ShowStats do nothing when
	/// theirs is already up, so repeated triggers replay no animation or sound.
	/// </summary>
	private int currentPaper = 0;

	[Header("Everyplay")]
	public GameObject replayButton;
	public Animation cameraButtonAnimation;
	public GameObject facecamButton;
	public GameObject facecamCheck;

	/// <summary>
	/// Cleared while settings are open so StartGame ignores taps and joystick presses until
	/// HideSettings sets it again.
	/// </summary>
	private bool canStart = true;

	void Awake () {
		LanguageDictionary.SetLanguage (Application.systemLanguage);
		manager = this;
	}

	void Start () {
		Time.timeScale = 1f;
		startedGames = PlayerPrefs.GetInt ("started_games");

		// Each default* call applies its stored setting to the game and to its toggle's indicator;
		// only those side effects matter here.
		defaultAudio ();
		defaultQuality ();
		defaultBlood ();
		defaultNotifications ();
		defaultControls ();

		if (!Level.manager.tutorial) {

			if (!AdManager.isRewardVideoAvailable ()) {
				AdManager.LoadRewardVideo ();
			}

			bool isRecording = false;

			if (isRecording) {
				cameraButtonAnimation.Play ();
			}

            // The 0.25 s delay moves the login past this Start; later reloads in the same run skip
            // it and just show the buttons for the last known result.
            if (!hadChanceToLogin)
            {
                Invoke("AutomaticLogin", 0.25f);
            }
			else
			{
				SwitchServiceButtons ();
			}

			if (isReadyForRecording) {
				recordButton.SetActive (true);
			} else {
				recordButton.SetActive (false);
			}
		} else {
			// In the tutorial the menu and character buttons stay hidden, and no ads or login are
			// started.
			menuButtons.SetActive (false);
			characterButton.SetActive (false);
		}

		// The reminder is scheduled only once a match was ever started, while notifications are on
		// (Notifications 0) and none is pending (MissionNotifications 0, which SetNotification
		// sets to 1).
		if(startedGames > 0 && PlayerPrefs.GetInt("Notifications") == 0 && PlayerPrefs.GetInt("MissionNotifications") == 0)
        SetNotification ();
    }

	void SetNotification () {
		// Counts days to the next Thursday at the current time of day; Thursday itself gives 7, so
		// the reminder never falls on the same day. Example: on Monday notificationDays is 3, a
		// 72-hour delay.
		if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday) {
			notificationDays = 7;
		} else if (DateTime.Now.DayOfWeek == DayOfWeek.Friday) {
			notificationDays = 6;
		} else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday) {
			notificationDays = 5;
		} else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday) {
			notificationDays = 4;
		} else if (DateTime.Now.DayOfWeek == DayOfWeek.Monday) {
			notificationDays = 3;
		} else if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday) {
			notificationDays = 2;
		} else if (DateTime.Now.DayOfWeek == DayOfWeek.Wednesday) {
			notificationDays = 1;
		}

		nextMissionNotification = TimeSpan.FromDays (notificationDays);

		string missionTitle = LanguageDictionary.GetTranslation ("New weekly mission!");
		string missionMessage = LanguageDictionary.GetTranslation ("Tap to open Westy West");
		string missionTicker = LanguageDictionary.GetTranslation ("You have a mission!");

		var notificationParams = new NotificationParams {
			Id = missionNotificationId,
			Delay = nextMissionNotification,
			Title = missionTitle,
			Message = missionMessage,
			Ticker = missionTicker,
			Sound = true,
			Vibrate = true,
			Vibration = new int[]{100, 100, 100, 100, 100, 100},
			Light = true,
			LightOnMs = 1000,
			LightOffMs = 1000,
			LightColor = Color.red,
			SmallIcon = NotificationIcon.Dollar,
			SmallIconColor = new Color(0, 0.5f, 0),
			LargeIcon = "app_icon",
			Mode = NotificationExecuteMode.ExactAndAllowWhileIdle
		};

		NotificationManager.SendCustom(notificationParams);

		Debug.Log ("Mission notification set");
		// Marks the reminder as pending so later Starts do not schedule another one.
		PlayerPrefs.SetInt ("MissionNotifications", 1);
	}

    void AutomaticLogin()
    {
        AuthenticateServices();
        hadChanceToLogin = true;
    }

    public void AuthenticateServices()
    {
        // The result arrives later in this callback, which refreshes the buttons either way;
        // hadChanceToLogin below is set at once, before the result is known.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("<color=teal>Player authenticated</color>");
                isAuthenticated = true;
				SwitchServiceButtons ();
            }
            else
            {
                Debug.Log("<color=teal>Failed to authenticate</color>");
                isAuthenticated = false;
				SwitchServiceButtons ();
            }
        });
        hadChanceToLogin = true;
    }

    void LoadLeaderboardUsers(string[] userIDs)
    {
        Debug.Log("There was " + userIDs.Length + " user ids");

        if (isAuthenticated)
            Social.LoadUsers(userIDs, OnLeaderboardUsersLoaded);
    }

    void OnLeaderboardUsersLoaded(IUserProfile[] profiles)
    {
        Debug.Log("There was " + profiles.Length + " profiles loaded");

        foreach (IUserProfile profile in profiles)
        {
            Debug.Log("PROFILE NAME = " + profile.userName);
        }
    }

	/// <summary>
	/// Exactly one of the sign-in button and the service buttons is visible, chosen by the last
	/// known login result.
	/// </summary>
	void SwitchServiceButtons () {
		if (isAuthenticated) {
			btAuthenticate.SetActive (false);
			serviceButtons.SetActive (true);
		} else {
			btAuthenticate.SetActive (true);
			serviceButtons.SetActive (false);
		}
	}

    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        if (achievements.Length == 0)
            Debug.Log("Error: no achievements found");
        else
            Debug.Log("Got " + achievements.Length + " achievements");
    }

	public void RestorePurchases () {
		IAPmanager.instance.RestorePurchases ();
	}

	public void ShowAchievements ()
    {
        // Re-reads the sign-in state, which may have changed since the last callback. When signed
        // out, the tap starts a login instead of opening the UI, so the player taps again
        // afterwards.
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            isAuthenticated = true;
        }
        else
        {
            isAuthenticated = false;
        }

        if (isAuthenticated)
            Social.ShowAchievementsUI();
        else
            AuthenticateServices();
    }

    public void ShowLeaderboards()
    {
        // Same check as ShowAchievements: the leaderboards open only when signed in, otherwise a
        // login starts.
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            isAuthenticated = true;
        }
        else
        {
            isAuthenticated = false;
        }

        if (isAuthenticated)
            Social.ShowLeaderboardUI();
        else
            AuthenticateServices();  
    }
			
	public void ShowAllQuests() {
		// The quest UI callback reports the player's choice; acceptance and milestone claims each
		// go to their own request.
		PlayGamesPlatform.Instance.Quests.ShowAllQuestsUI ((result, quest, milestone) => {
			if (result == QuestUiResult.UserRequestsQuestAcceptance) {
				AcceptQuest (quest);
			}
			if (result == QuestUiResult.UserRequestsMilestoneClaiming) {
				Debug.Log ("About to claim a milestone (gold reward)");
				ClaimMilestone (milestone);
			}
		});
	}

	private void AcceptQuest(IQuest toAccept) {
		PlayGamesPlatform.Instance.Quests.Accept(toAccept, (status, quest) => {
			if (status == QuestAcceptStatus.Success) {

			}
		});
	}

	private void ClaimMilestone(IQuestMilestone toClaim) {
		Debug.Log ("Claiming milestone (gold reward)...");
		PlayGamesPlatform.Instance.Quests.ClaimMilestone(toClaim, (status, quest, milestone) => {
			if (status == QuestClaimMilestoneStatus.Success) {
				// The reward data is UTF-8 JSON with a gold field, e.g. {"gold":50} credits 50.
				// int.Parse reads the field's text form, so a value that isn't a plain integer
				// throws FormatException. The balance is saved right after the change.
				string completionRewardData = System.Text.Encoding.UTF8.GetString(quest.Milestone.CompletionRewardData);

				JSONObject j = new JSONObject(completionRewardData);
				int gold = int.Parse(j.GetField("gold").ToString ());							
				Stats.manager.ChangeBalance (gold);
				Stats.manager.SaveStats ();
			}
		});
	}

	public void ShowTutorialGift()
	{
		isShowingTutorialGift = true;
		Game.manager.isPaused = true;
		Invoke ("ShowGift", 0.5f);
	}

	void ShowGift()
	{
		windowTutorialGift.SetActive (true);
	}

	public void HideTutorialGift()
	{
		// Closing the gift window unlocks the item and unpauses the game.
		InGamePurchaser.manager.UnlockItem ();
		isShowingTutorialGift = false;
		Game.manager.isPaused = false;
		windowTutorialGift.SetActive (false);
	}

	void Update () {
		//StartGame
		if (Input.GetKeyDown (KeyCode.JoystickButton9)) {
			StartGame ();
		}

		//PlayAgain
		if (showingPapers || (Game.manager.isOver && !(Game.manager.isShowingSecondChance))) {
			// Escape restarts only once the match is over, not when papers are opened mid-game.
			if (Input.GetKeyDown (KeyCode.Escape) && Game.manager.isOver) {
				Restart ();
			}

			if (Input.GetKeyDown (KeyCode.A)) {
				ShowQuests (false);
			}else if (Input.GetKeyDown (KeyCode.D)) {
				ShowStats ();
			}

			// One finger is tracked: Began stores the start point, Moved keeps the offset from it,
			// and Ended marks the swipe as chosen.
			if (Input.touchCount == 1) {
				Touch theTouch = Input.GetTouch (0);

				// Touch positions count from the bottom edge, so touches in the lowest sixth are
				// ignored; e.g. on a 1920-pixel-tall screen y must exceed 320.
				if (Input.GetTouch (0).position.y > Screen.height / 6) {
					switch (theTouch.phase) {
					
					case TouchPhase.Began:
						startPos = theTouch.position;
						directionChosen =  false;
						break;

					case TouchPhase.Moved:
						direction = theTouch.position - startPos;
						break;
					
					case TouchPhase.Ended:
						directionChosen =  true;
						break;
					}
				}

				// A negative x offset (swipe left) shows stats and a positive one shows quests;
				// zero does nothing. directionChosen stays true until the next Began, and the
				// currentPaper guards absorb the repeats.
				if (directionChosen) {
					if (direction.x < 0) {
						ShowStats ();
					} else if (direction.x > 0) {
						ShowQuests (false);
					}
				}
			}
		}

		// Before the match starts, Escape closes the settings first, then the exit window, and
		// otherwise opens the exit window.
		if (!Game.manager.hasStarted) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (isShowingSettings) {
					HideSettings();
				} else if (isShowingExit) {
					HideExitWindow ();
				} else {
					ShowExitWindow ();
				}
			}
		}
	}

	void ShowExitWindow () {
		panelExit.SetActive (true);
		isShowingExit = true;
	}

	public void HideExitWindow () {
		panelExit.SetActive (false);
		isShowingExit = false;
	}

	public void QuitApplication () {
		Debug.Log ("Closing application...", gameObject);
		// Killing the process skips the shutdown that writes the saves, so they are written first.
		PlayerPrefs.Save ();
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}

	public void StartGame () {
		if (canStart) {
			// Resets the character's lives; the game is unpaused 0.1 s later through Resume rather
			// than at once.
			StartCoroutine (Character.controller.SetLife(Character.controller.initialLifeCount));
			Invoke ("Resume", 0.1f);
			Game.manager.hasStarted = true;
			GameEvents.GameStart ();
			
			Debug.Log ("<color=green><b>GAME STARTED! (match number " + startedGames + ")</b></color>");

			Game.manager.bgMenus.SetActive (false);
			
			panelHUD.SetActive (true);
			panelMenu.SetActive (false);
			
			// started_games is saved as the value read in Start plus one, and the loading scene
			// reads it to choose between gameplay and firstChar.
			startCount++;
			adTimer++;
			PlayerPrefs.SetInt ("started_games", startedGames + 1);	

			SetControls ();
		}
	}

	public void Resume () {
		Game.manager.isPaused = false;
	}

	public void ForceGameover () {
		Game.manager.gaveUp = true;
		Game.manager.isPaused = true;
		Game.manager.PauseResume ();
		Game.manager.GameOver ();
	}
	
	public void LoadScene (string sceneName = "gameplay") {
		Debug.Log ("Loading scene " + sceneName, gameObject);
		UnityEngine.SceneManagement.SceneManager.LoadScene (sceneName);
	}
		
	public void Restart () {
		// An interstitial shows once the counter has reached 3 and one is loaded; reset to -1 so it
		// shows again after four more starts.
		if (adTimer >= 3 && AdManager.isInterstitialAvailable()) {
			AdManager.ShowInterstitial ();
			adTimer = -1;
		}

		string scene = "gameplay";

		// Random.Range with ints excludes the upper bound, so dealsChance is 0 or 1, a 50% chance.
		int dealsChance = UnityEngine.Random.Range (0, 2);
		Debug.Log ("Deals chance: " + dealsChance);

		// Past level and checkpoint 2, the gift scene is chosen until rating_final is set; after
		// that deals appears on half the restarts, but not right after the tutorial.
		if (Level.manager.levelCount >= 2 && Level.manager.checkpointLevel >= 2) {
			if(PlayerPrefs.GetInt("rating_final") == 0){
				scene = "gift";
			} else if (dealsChance == 1 && !Level.manager.wasTutorial) {
				scene = "deals";
				lastTrial = startCount;
			}
		}
			
		Debug.Log ("Next scene: " + scene);

		// Deals.isTesting overrides every choice above.
		if (Deals.isTesting) {
			scene = "deals";
		}

		LoadScene (scene);
	}

	public void GoToMenu (int sceneNumber = 0) {
		// Stats are saved before the scene unloads.
		Stats.manager.SaveStats ();
		UnityEngine.SceneManagement.SceneManager.LoadScene (sceneNumber);
	}

	public void Reset () {
		// Deletes every saved key, settings and started_games included, so the loading scene next
		// sends the player to firstChar.
		PlayerPrefs.DeleteAll ();
		Debug.Log ("<color=red><b>WIPED SAVE DATA!</b></color>");
		Audio.manager.Play ("pianoFall");
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
	}
	
	public void Money () {
		// The balance is stored multiplied by Parameters.standardSaveMultiplier: it is divided
		// back, 50 is added, and it is multiplied again; integer division drops any remainder.
		int cash = PlayerPrefs.GetInt (Parameters.bankBalance) / Parameters.standardSaveMultiplier;
		PlayerPrefs.SetInt (Parameters.bankBalance, (cash + 50) * Parameters.standardSaveMultiplier);
		Debug.Log ("<color=red><b>EXTRA MONEY!</b></color>");
		Audio.manager.Play ("coins");
	}
	
	#region Settings
	public void SwitchSettings () {
		if (isShowingSettings) {
			HideSettings ();
		} else {
			ShowSettings ();
		}
	}

	void ShowSettings () {
		// Pauses the game and blocks StartGame while open; HideSettings lifts the block but leaves
		// isPaused as it is.
		canStart = false;
		isShowingSettings = true;
		panelSettings.transform.GetChild (0).gameObject.SetActive (true);
		panelSettings.GetComponent<Animation> ().Play ("PanelRightCenter");
		Game.manager.isPaused = true;
	}

	public void HideSettings () {
		canStart = true;
		isShowingSettings = false;
		panelSettings.transform.GetChild (0).gameObject.SetActive (false);
		panelSettings.GetComponent<Animation> ().Play ("PanelCenterRight");
	}

	/// <summary>
	/// audio 0, also an unset key, means sound on; returns true in that case.
	/// </summary>
	bool defaultAudio () {
		if (PlayerPrefs.GetInt ("audio") == 0) {
			AudioListener.volume = 1;
			btAudio.GetChild (1).gameObject.SetActive (true);
			return true;
		}
		else {
			AudioListener.volume = 0;
			btAudio.GetChild (1).gameObject.SetActive (false);
			return false;
		}
	}

	public void SwitchAudio () {
		// defaultAudio re-applies the current state and reports it; the branch then applies and
		// saves the opposite.
		if (defaultAudio ()) {
			AudioListener.volume = 0;
			btAudio.GetChild (1).gameObject.SetActive (false);
			PlayerPrefs.SetInt ("audio", 1);
			Debug.Log ("Audio disabled");
		} else {
			AudioListener.volume = 1;
			btAudio.GetChild (1).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("audio", 0);
			Debug.Log ("Audio enabled");
		}
	}

	/// <summary>
	/// QualitySettings 0 (default) selects Fastest with the shadows indicator off, and 1 selects
	/// Fast with it on; returns true for the low setting.
	/// </summary>
	bool defaultQuality () {
		if (PlayerPrefs.GetInt ("QualitySettings") == 0) {
			QualitySettings.currentLevel = QualityLevel.Fastest;
			btShadows.GetChild (1).gameObject.SetActive (false);
			return true;
		}
		else {
			QualitySettings.currentLevel = QualityLevel.Fast;
			btShadows.GetChild (1).gameObject.SetActive (true);
			return false;
		}
	}

	public void SwitchQuality () {
		if (defaultQuality ()) {
			QualitySettings.currentLevel = QualityLevel.Fast;
			PlayerPrefs.SetInt ("QualitySettings", 1);
			btShadows.GetChild (1).gameObject.SetActive (true);
			Debug.Log ("High Quality");
		} else {
			QualitySettings.currentLevel = QualityLevel.Fastest;
			PlayerPrefs.SetInt ("QualitySettings", 0);
			btShadows.GetChild (1).gameObject.SetActive (false);
			Debug.Log ("Low Quality");
		}
	}

	/// <summary>
	/// Blood 0 (default) means blood shown with the indicator on; returns true in that case.
	/// </summary>
	bool defaultBlood () {
		if (PlayerPrefs.GetInt ("Blood") == 0) {
			btBlood.GetChild (1).gameObject.SetActive (true);
			return true;
		}
		else {
			btBlood.GetChild (1).gameObject.SetActive (false);
			return false;
		}
	}

	public void SwitchBlood () {
		if (defaultBlood ()) {
			btBlood.GetChild (1).gameObject.SetActive (false);
			PlayerPrefs.SetInt ("Blood", 1);
			Debug.Log ("Blood disabled");
		} else {
			PlayerPrefs.SetInt ("Blood", 0);
			btBlood.GetChild (1).gameObject.SetActive (true);
			Debug.Log ("Blood enabled");
		}
	}

	/// <summary>
	/// controls 0 (default) means no attack button, with the indicator off and the off sprite;
	/// returns true in that case, which SetControls also reads.
	/// </summary>
	bool defaultControls () {
		if (PlayerPrefs.GetInt ("controls") == 0) {
			btControls.GetChild (1).gameObject.SetActive (false);
			attackButtonImage.sprite = offSprite;
			return true;
		}
		else {
			btControls.GetChild (1).gameObject.SetActive (true);
			attackButtonImage.sprite = onSprite;
			return false;
		}
	}

	public void SwitchControls () {
		if (defaultControls ()) {
			btControls.GetChild (1).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("controls", 1);
			attackButtonImage.sprite = onSprite;
			Debug.Log ("Attack button enabled");
		} else {
			btControls.GetChild (1).gameObject.SetActive (false);
			PlayerPrefs.SetInt ("controls", 0);
			attackButtonImage.sprite = offSprite;
			Debug.Log ("Attack button disabled");
		}
	}

	public void SetControls () {
		// Without the attack button the minimum swipe height is 0; with it, Screen.height / 8.5,
		// about 225.9 pixels on a 1920-pixel-tall screen.
		if (defaultControls ()) {
			Character.controller.minimumSwipeHeight = 0;
			Character.controller.hasAttackButton = false;
			attackButton.SetActive (false);
		} else {
			Character.controller.minimumSwipeHeight = Screen.height / 8.5f;
			Character.controller.hasAttackButton = true;
			attackButton.SetActive (true);
		}
	}

	/// <summary>
	/// Notifications 0 (default) means on; returns true in that case, and Start also requires it
	/// before scheduling the reminder.
	/// </summary>
	bool defaultNotifications () {
		if (PlayerPrefs.GetInt ("Notifications") == 0) {
			btNotifications.GetChild (1).gameObject.SetActive (true);
			return true;
		}
		else {
			btNotifications.GetChild (1).gameObject.SetActive (false);
			return false;
		}
	}

	public void SwitchNotifications () {
		if (defaultNotifications ()) {
			PlayerPrefs.SetInt ("Notifications", 1);
			btNotifications.GetChild (1).gameObject.SetActive (false);
			// The pending reminder is cancelled; Start schedules it again once they are back on.
			NotificationManager.Cancel (missionNotificationId);
			PlayerPrefs.SetInt ("MissionNotifications", 0);
			Debug.Log ("Notifications disabled");
		} else {
			PlayerPrefs.SetInt ("Notifications", 0);
			btNotifications.GetChild (1).gameObject.SetActive (true);
			Debug.Log ("Notifications enabled");
		}
	}
	#endregion Settings

	void ShowBGMenu(bool show = true) {
		if (show) {
			Game.manager.bgMenus.SetActive (true);
		} else {
			Game.manager.bgMenus.SetActive (false);
		}
	}

	public void SwitchQuestAndStats() {
		// Sets justShowQuests on Missions before toggling; showingQuests picks the direction, with
		// quests first when neither is up.
		Missions.manager.justShowQuests = true;
		
		if (!showingQuests) {
			HideStats ();
			ShowQuests (false);
		} else {
			HideQuests ();
			ShowStats ();
		}
	}

	public void ShowQuests(bool onlyQuests = false) {

		// Skipped when the quests paper is already up; onlyQuests also hides the stats panel.
		if (currentPaper != 1) {
			panelQuests.SetActive (true);
			ShowBGMenu (true);

			if (onlyQuests) {
				panelStats.SetActive (false);
			}

			papers.GetComponent<Animation> ().Play ("ShowQuests");
			showingQuests = true;
			Audio.manager.Play ("pageTurn");
			StartCoroutine(Missions.manager.RefreshQuestStatus ());

			Debug.Log ("<color=cyan>Showing Quests</color>", gameObject);

			currentPaper = 1;
		}
	}

	public void HideQuests(){
		// Acts only when quests are up: it plays the ShowStats clip, hides the quests and wanted
		// panels and the background, and marks no paper as up.
		if (currentPaper == 1) {

			showingQuests = false;
			panelQuests.SetActive (false);
			panelWanted.SetActive (false);
			papers.GetComponent<Animation> ().Play ("ShowStats");
			ShowBGMenu (false);

			currentPaper = 0;
		}
	}

	public void ShowStats(){

		// The stats panel fills only after game over; during a pause the wanted panel shows
		// instead, and mid-game without a pause neither is enabled.
		if (currentPaper != 2) {
			panelQuests.SetActive (true);

			if (Game.manager.isOver) {
				panelStats.SetActive (true);
				Stats.manager.ShowStats ();
			} else if (Game.manager.isPaused) {
				panelWanted.SetActive (true);
			}

			Game.manager.bgMenus.SetActive (true);
			papers.GetComponent<Animation> ().Play ("ShowStats");
			Audio.manager.Play ("pageTurn");

			Debug.Log ("<color=cyan>Showing Stats</color>", gameObject);

			currentPaper = 2;
		}
	}

	public void HideStats(){
		Game.manager.bgMenus.SetActive (false);
	}

	public void ShowWantedPoster () {
			Audio.manager.Play ("pageTurn");
			panelWanted.GetComponent<Animation> ().Play ("PanelRightCenter");
			showingWantedPoster = true;
			ShowBGMenu ();
	}

	public void HideWantedPoster () {
		panelWanted.GetComponent<Animation> ().Play ("PanelCenterRight");
		showingWantedPoster = false;
		ShowBGMenu (false);
	}

	// Record Gameplay
	public void StartRecording () {
		bool isRecording = false;

		if (!isRecording) {
			cameraButtonAnimation.Play ();
			Debug.Log ("Recording gameplay");
		} else {
			StopRecording ();
			Invoke ("PreviewRecording", 0.2f);
		}
	}

	public void PreviewRecording () {
	}

	public void StopRecording () {
		cameraButtonAnimation.Stop ();
		Debug.Log ("Stop gameplay recording");
		ShowReplay ();
	}

	public void PauseRecording () {
		Debug.Log ("Pause gameplay recording");
	}

	public void ShowReplay () {
		Debug.Log ("Show gameplay footage");
	}

	public void OpenURL (string url) {
		Application.OpenURL (url);
	}
		
	void CheckForRecordingPermission (bool granted) {
		if (granted) {
			Debug.Log ("Microphone access was granted");
		} else {
			Debug.Log ("Microphone access was DENIED");
		}
	}
		
	public void DisableObject (GameObject objectToDisable) {
		// Once the match has started, hiding an object also unpauses the game; before the start it
		// only hides it.
		if (Game.manager.hasStarted) {
			Game.manager.isPaused = false;
		}
		objectToDisable.SetActive (false);
	}
		
	public void ShowDuelBanner () {
		duelBanner.Play ("duelTime");
	}
	
	public void ShowCopsBanner () {
		Audio.manager.Play ("copsTime");
		copsBanner.Play ("copsTime");
	}

	public void Continue () {
		secondChanceConfirmation.SetActive (false);
		Game.manager.SecondChance ();
	}
}
