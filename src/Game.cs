/*
 * Runs one match's pause, revive and end flow as a scene-wide singleton that drives MainUI, Level
 * and Stats. Pause records whether enemies remain, and Resume uses that to choose a 3 s countdown
 * or a 0.2 s delay. A death calls ShowSecondChance, which offers one paid or ad-based revive per
 * match. SecondChance revives the player, while GameOver ends the match and ShowGameOver later
 * shows the results and sends analytics. The isPaused, isOver and showing flags decide what Escape
 * does in Update, and gift timing compares a stored timestamp with an interval chosen in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Heyzap;
using UnityEngine.Analytics;

using UnityEngine.UI;

public class Game : MonoBehaviour {

    #region Variables

    // Seds the instance to all others scripts
    public static Game manager;

    /// <summary>
    /// Escape and OnApplicationPause only open the pause menu while this is set and isOver is not.
    /// </summary>
    public bool hasStarted;
    /// <summary>
    /// Set by GameOver. UnPause copies it into isPaused, so a finished match stays paused.
    /// </summary>
    public bool isOver;
    /// <summary>
    /// True while the revive window counts down. Escape then declines the offer and ends the match,
    /// and ShowGameOver clears it.
    /// </summary>
    public bool isShowingSecondChance;
    public bool isOnSecondChance;

    [Header("User Interface")]
    public GameObject btPause;
    public GameObject panelHUD;
    public GameObject bgMenus;
    public GameObject panelPause;
    public GameObject panelGameOver;
    public GameObject panelQuests;
    public GameObject panelStats;
    public GameObject countdown;
    public GameObject panelChest;
    public GameObject panelPurchase;

    private Text countdownText;
    private Image countdownSprite;

    public RectTransform secondChanceTimer;
    /// <summary>
    /// Limits the revive offer to one per match, so a later death goes toward GameOver instead.
    /// </summary>
    private bool hadSecondChance;
    public GameObject secondChance;

    private Character character;
	private int hadFirstGift;
    private bool isShowingPurchaseWindow;
    private bool isShowingSecondChanceConfirmation;

    // Status
    public bool isPaused = true;
    /// <summary>
    /// True while StartCountdown runs. PauseResume ignores input meanwhile, so the countdown can't
    /// be restarted or skipped.
    /// </summary>
    private bool isCounting;
    /// <summary>
    /// Chooses how Resume restarts play: true gives the 3 s countdown, and false resumes after 0.2
    /// s. Pause sets it from the enemy count, and the chest and purchase windows clear it.
    /// </summary>
    public bool regularPause;
    public bool gaveUp;

    // Getting UI references
    public Transform lifeSymbols;

    public bool isBloodEnable = true;
    /// <summary>
    /// Stops SecondChanceTimer's loop once the player opens the confirmation. ShowSecondChance
    /// clears it before the offer.
    /// </summary>
    public bool stopTimer;

    private Sprite[] countdownSprites = new Sprite[3];

    /// <summary>
    /// True for 2 s after a revive, from EnterGodMode until the EndGodMode Invoke.
    /// </summary>
    public bool godMode;
    public bool didOpenChest;

    // First Gift

    private System.DateTime currentDate;
    private int giftLevel;
    /// <summary>
    /// The 6-hour default applies to gift level 0 and to level 5 or more. SetGiftInterval changes
    /// it for levels 3 and 4.
    /// </summary>
    private int giftHoursInterval = 6;
    /// <summary>
    /// The 6-minute default applies to gift level 1, and level 2 raises it to 30.
    /// </summary>
    private int giftMinutesInterval = 6;
    private System.DateTime nextGiftTime;
    private long lastTimeStamp;
    #endregion

    void Awake(){
	
		// Sets a reference to the manager class
		manager = this;

		// Cached once so StartCountdown can set the digit each second without another lookup.
		countdownText = countdown.GetComponent<Text>();

		// GetInt returns 0 when the key is absent, so blood is on by default and only a nonzero
		// value turns it off.
		if(PlayerPrefs.GetInt ("Blood") == 0){
			isBloodEnable = true;
		}else{
			isBloodEnable = false;
		}
		
	}
	
	void Start () {

		// References
		character = Character.controller;

		// Must run before isGiftAvailable, which reads giftLevel and the intervals set here.
		SetGiftInterval();
	
		hadFirstGift = PlayerPrefs.GetInt ("hfg");
	}

    void Update(){

        // Escape handles the first open layer in this order. It resumes or pauses the match, then
        // closes the tutorial gift, then declines the second chance and ends the match once, then
        // closes the purchase window, then continues from the confirmation. The declined offer
        // stays flagged until the results show, so the same press does not also replay.
        if(Input.GetKeyDown(KeyCode.Escape)){
            if (hasStarted && !isOver && character.lifeCount > 0 && !isShowingPurchaseWindow && !MainUI.manager.isShowingTutorialGift){
                PauseResume();
            }else if (MainUI.manager.isShowingTutorialGift) {
                MainUI.manager.HideTutorialGift();
            }else if (isShowingSecondChance && !isOver) {
                secondChance.SetActive(false);
                GameOver();
            }else if (isShowingPurchaseWindow) {
                HidePurchaseWindow();
            }else if(isShowingSecondChanceConfirmation){
                MainUI.manager.Continue();
            }
        }
    }

    /// <summary>
    /// The pause flag is not read. When the app returns, isPaused is already true, so the guard
    /// keeps this from doing anything.
    /// </summary>
    void OnApplicationPause(bool pauseStatus){
		if (hasStarted && !isPaused && !isOver) {
			Pause(false);
		}
    }

	public void PauseResume(){

        // Pause
		if(!isCounting && !isPaused){
			Pause (false);

        // Resume
		} else if(!isCounting && isPaused){
			Resume();
		}
	}

	public void Pause(bool justQuests = false){

        // Hidden while paused. Resume or the countdown shows it again when the character has one.
        MainUI.manager.attackButton.SetActive(false);
	
		Debug.Log ("<b>PAUSED</b>", gameObject);

        MainUI.manager.panelWanted.SetActive(true);
		MainUI.manager.panelQuests.SetActive(true);
		MainUI.manager.showingPapers = true;
		
		// With no wanted posters yet, the poster is shown; otherwise the quest list is shown.
		if(Stats.manager.wantedPosters <= 0){
			MainUI.manager.ShowWantedPoster();
		}else{
			MainUI.manager.ShowQuests (true);
		}

		// Shows the pause window 
		panelPause.SetActive(true);
		isPaused = true;

		// Example: with 2 enemies left, resuming gives a 3 s countdown; with 0 enemies, play
		// resumes after 0.2 s.
		if(Level.manager.enemyCount > 0){
            regularPause = true;
		}else{
			regularPause = false;
        }
    }

	void Resume(){

		Debug.Log ("<b>RESUMED</b>",gameObject);

		MainUI.manager.HideQuests ();
		MainUI.manager.panelWanted.SetActive(false);

        MainUI.manager.panelQuests.SetActive(false);
        MainUI.manager.showingPapers = false;
		
		// Hides the pause window
		panelPause.SetActive(false);

		// The chest and purchase panels close too, so resuming from either window never leaves
		// them over the game.
		panelChest.SetActive(false);
        panelPurchase.SetActive(false);

		// Without enemies, play resumes after a 0.2 s delay with no countdown. The delay keeps the
		// same tap from also acting in the game. Giving up closes the pause window the same way,
		// but the match it ends stays paused.
		int restoreSeconds = 3;
		if(regularPause && !gaveUp){
            // Pop up with countdown
            StartCoroutine (StartCountdown(restoreSeconds));
		}else{
	        isCounting = false;
	
	        // Disable pop up
            bgMenus.SetActive(false);
            if(character.hasAttackButton){
                MainUI.manager.attackButton.SetActive(true);
            }
            Invoke("UnPause", 0.2f);
		}

        MainUI.manager.SetControls();
    }

	void UnPause(){
		// Copies isOver rather than writing false, so a match that ended during the 0.2 s delay
		// stays paused.
		isPaused = isOver;
	}
	
	/// <summary>
	/// Keeps play paused while the digit counts down once per second: starting from 3, the text
	/// shows 3, 2, 1 and briefly 0 before the panel closes, 3 s in all.
	/// </summary>
	public IEnumerator StartCountdown(int seconds = 3){
        Animation countdownAnimation = countdown.GetComponent<Animation>();
        isCounting = true;
		isPaused = true;
		countdownText.text = seconds.ToString();
        bgMenus.SetActive(true);
		countdown.SetActive(true);
		while(seconds > 0){

		 	// Plays animation
            countdownAnimation.Play();
            yield return new WaitForSeconds(1f);
            seconds--;
            countdownText.text = seconds.ToString();
		}
        if(character.hasAttackButton){
            MainUI.manager.attackButton.SetActive(true);
        }
        bgMenus.SetActive(false);
		countdown.SetActive(false);
        isCounting = false;
        isPaused = false;
    }

    /// <summary>
    /// Called on a death. The first time in a match, it offers a revive if the player can pay the
    /// revive cost or a rewarded ad is ready; otherwise the match ends. Once the offer has been
    /// used, the match ends only while the offer window is closed.
    /// </summary>
    public void ShowSecondChance(){
        if(!hadSecondChance){
			if(Stats.manager.totalBankBalance >= Parameters.reviveCost || HZIncentivizedAd.IsAvailable()){
				// Sets hearts
				if(character.initialLifeCount == 2){
					lifeSymbols.GetChild (0).gameObject.SetActive (true);
					lifeSymbols.GetChild (1).gameObject.SetActive (false);
				}else if(character.initialLifeCount == 3){
					lifeSymbols.GetChild (0).gameObject.SetActive (false);
					lifeSymbols.GetChild (1).gameObject.SetActive (true);
				}else{
					lifeSymbols.GetChild (0).gameObject.SetActive (false);
					lifeSymbols.GetChild (1).gameObject.SetActive (false);
					lifeSymbols.GetChild (2).gameObject.SetActive (true);
				}

				// Shows the Second Chance window 
				secondChance.SetActive(true);
				isShowingSecondChance = true;

				// Marked as used before the timer starts, so a second death during the offer can't
				// show it again.
				hadSecondChance = true;
                isPaused = true;
                stopTimer = false;
				
				StartCoroutine (SecondChanceTimer());
            }else{
				GameOver();
			}
        }else{
            if (!secondChance.activeSelf){
                GameOver();
            }
        }
        // Cleared on every call, so an earlier confirmation no longer steers what Escape does.
        isShowingSecondChanceConfirmation = false;
    }

    // Stops the timer and asks to confirm the second chance
    public void ShowSecondChanceConfirmation(){
        stopTimer = true;
        isShowingSecondChance = false;
        isShowingSecondChanceConfirmation = true;
        MainUI.manager.secondChanceConfirmation.SetActive(true);
        secondChance.SetActive(false);
    }

    /// <summary>
    /// Shrinks the bar's width by 80 units per second, waiting one frame between steps, so a
    /// 400-wide bar lasts 5 s. The match ends only if the player is still down, the match isn't
    /// over and the confirmation didn't stop the timer.
    /// </summary>
    IEnumerator SecondChanceTimer(){

        // Disables pause button
		btPause.SetActive(false);

		while(secondChanceTimer.sizeDelta.x > 0 && !stopTimer){
			yield return 0;
            secondChanceTimer.sizeDelta = new Vector3(secondChanceTimer.sizeDelta.x - 80 * Time.deltaTime, secondChanceTimer.sizeDelta.y);
		}

		// When the time has run off
		if(character.lifeCount <= 0 && !isOver && !stopTimer){
			Debug.Log("<color=red>Second Chance timer has reached the end</color>");
			GameOver();
			secondChance.gameObject.SetActive(false);
            isShowingSecondChance = false;
        }
    }

	// Rescues the player from the Second Chance pop up
	public void SecondChance(){

		// Revives the player with full starting lives, closes the offer, gives 2 s of
		// invincibility and unpauses at once, without a countdown.
		Debug.Log("<color=green><b>PLAYER USED A SECOND CHANCE!</b></color>",manager.secondChance);

		if(character.hasAttackButton){
            MainUI.manager.attackButton.SetActive(true);
        }

		// Sets lives and recharges animator
		StartCoroutine (character.SetLife(character.initialLifeCount));
		character.GetUp();

        // Voice
        if (character.chosenChar == 1) {
            Audio.manager.Play ("mexicanSecondChance");
        }

		// Enables the normal pause button
		btPause.SetActive(true);

		// Closes the second chance window
		secondChance.SetActive(false);
        isOnSecondChance = true;
        isShowingSecondChance = false;

        // God Mode activates
        EnterGodMode();

		// Unpause
		isPaused = false;
		
		// Enables movement
		character.canMove = true;
        character.canAttack = true;
        // Restores lifeCount in this same frame, so Escape and ShowSecondChance see a living
        // player right away.
        character.lifeCount = character.initialLifeCount;
        character.enabled = true;
        character.animator.SetBool(character.fallAnimation, false);

    }

	/// <summary>
	/// Ends the match: it pauses, hides the HUD and the offer, saves stats and disables the
	/// character. The results panel only opens later, in ShowGameOver.
	/// </summary>
	public void GameOver(){

		secondChance.gameObject.SetActive(false);
        isPaused = true;
		isOver = true;

        panelHUD.SetActive (false);

		Debug.Log("<color=red><b>GAME OVER!</b></color>",gameObject);

        Missions.manager.justShowQuests = false;
        MainUI.manager.ShowQuests(false);

        // Save stats
        Stats.manager.SaveStats();

        // In test mode, the prefs saved before the test are put back, and a chosen character that
        // differs from the saved one is reset to -1.
        if (Deals.isTesting){
            Debug.Log("Test mode finished");
            PlayerPrefs.SetInt("cw", PlayerPrefs.GetInt("oldCw"));
            PlayerPrefs.SetInt("cwm", PlayerPrefs.GetInt("oldCwm"));
            if(PlayerPrefs.GetInt("chosenChar") != PlayerPrefs.GetInt("oldChosenChar")){
                PlayerPrefs.SetInt("chosenChar", -1);
            }
        }

        // Characters 4, 8 and 12 add this match's bandit kills to a stored total. Only the value
        // passed on is capped: 90 stored plus 15 kills stores 105 and reports 100.
        if(Character.controller.chosenChar == 4 || Character.controller.chosenChar == 8 || Character.controller.chosenChar == 12){
            // Achievement for natives
            int nativeForce = PlayerPrefs.GetInt("nativeForce");
            PlayerPrefs.SetInt("nativeForce", nativeForce + Stats.manager.killedBandits);
            nativeForce = PlayerPrefs.GetInt("nativeForce");
            if(nativeForce > 100){
                nativeForce = 100;
            }
            Achievements.Unlock("ACHIEVEMENT_ID_PLACEHOLDER", "Natives do it better", nativeForce);
        }

        // Disables character
        character.enabled = false;
    }

    /// <summary>
    /// Opens the results and sends four analytics events: match results, match actions, one named
    /// after the weapon and one named after the upgrade. Stats are saved again before ShowStats
    /// reads them.
    /// </summary>
    public void ShowGameOver()
    {
        Debug.Log("<color=yellow>Showing Game Over</color>");
        // A declined offer ends here, so Back on the results replays.
        isShowingSecondChance = false;

        MainUI.manager.HideQuests();

        Stats.manager.SaveStats();
        Stats.manager.ShowStats();

        MainUI.manager.ShowStats();

        panelGameOver.SetActive(true);

        // Hides progress bar
        Level.manager.bgUI.color = Level.manager.bgUIcolors[1];
        Level.manager.moneyCounter.color = Color.white;

        Invoke("StopRecording", 1f);

		// Analytics
        string weaponName = "revolver";
        // weaponType 1 maps to shotgun, 2 to meelee and any other value keeps revolver. The string
        // also forms an event name, as in weapon_shotgun.
        if (Character.controller.weaponType == 1)
        {
            weaponName = "shotgun";
        }
        if (Character.controller.weaponType == 2)
        {
            weaponName = "meelee";
        }
        // weaponUpgrade 1 to 4 maps to a name, and 0 or any other value reports no_upgrades, as in
        // upgrade_no_upgrades.
        string upgradeName = "no_upgrades";
        if (Character.controller.weaponUpgrade == 1)
        {
            upgradeName = "dual_guns";
        }
        else if (Character.controller.weaponUpgrade == 2)
        {
            upgradeName = "sight";
        }
        else if (Character.controller.weaponUpgrade == 3)
        {
            upgradeName = "power_bullets";
        }
        else if (Character.controller.weaponUpgrade == 4)
        {
            upgradeName = "horse";
        }

        string matchEvent = "match_results";
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        // chosenChar indexes Parameters.names directly, so it must be a valid index there.
        eventData.Add("character", Parameters.names[character.chosenChar]);
        eventData.Add("weapon", weaponName);
        eventData.Add("upgrade", upgradeName);
        eventData.Add("quest_level", Missions.manager.questLevel);
        eventData.Add("final_level", Level.manager.levelCount);
        eventData.Add("wanted_posters", Stats.manager.wantedPosters);
        eventData.Add("killed_bandits", Stats.manager.killedBandits);
        eventData.Add("killed_innocents", Stats.manager.killedInnocents);
        eventData.Add("rewards", Stats.manager.rewards);
        eventData.Add("completed_quests", Missions.manager.completedQuests);
        Analytics.CustomEvent(matchEvent, eventData);

        string actionsEvent = "match_actions";
        eventData = new Dictionary<string, object>();
        eventData.Add("bank_gift_available", Stats.manager.bankGiftAvailable);
        eventData.Add("bank_gift_taken", Stats.manager.bankGiftTaken);
        eventData.Add("gold_chest_available", Stats.manager.goldChestAvailable);
        eventData.Add("gold_chest_triggered", Stats.manager.goldChestTriggered);
        eventData.Add("gold_chest_opened", Stats.manager.goldChestOpened);
        eventData.Add("revived_video", Stats.manager.revivedWithVideo);
        eventData.Add("revived_currency", Stats.manager.revivedWithCurrency);
        eventData.Add("iap_character_triggered", Stats.manager.IAPcharacterTriggered);
        eventData.Add("iap_weapon_triggered", Stats.manager.IAPweaponTriggered);
        eventData.Add("iap_upgrade_triggered", Stats.manager.IAPupgradeTriggered);
        eventData.Add("iap_horse_triggered", Stats.manager.IAPhorseTriggered);
        Analytics.CustomEvent(actionsEvent, eventData);

        string weaponEvent = "weapon_" + weaponName;
        eventData = new Dictionary<string, object>();
        eventData.Add("upgrade", upgradeName);
        eventData.Add("killed_bandits", Stats.manager.killedBandits);
        eventData.Add("killed_innocents", Stats.manager.killedInnocents);
        eventData.Add("final_level", Level.manager.levelCount);
        eventData.Add("rewards", Stats.manager.rewards);
        Analytics.CustomEvent(weaponEvent, eventData);

        string upgradeEvent = "upgrade_" + upgradeName;
        eventData = new Dictionary<string, object>();
        eventData.Add("weapon", weaponName);
        eventData.Add("killed_bandits", Stats.manager.killedBandits);
        eventData.Add("killed_innocents", Stats.manager.killedInnocents);
        eventData.Add("final_level", Level.manager.levelCount);
        eventData.Add("rewards", Stats.manager.rewards);
        Analytics.CustomEvent(upgradeEvent, eventData);

        // Sets chosenChar to default
        if (PlayerPrefs.GetInt("chosenChar") == Parameters.devNumber[0] || PlayerPrefs.GetInt("chosenChar") == Parameters.devNumber[1])
        {
            PlayerPrefs.SetInt("chosenChar", -1);
        }
    }

    private void StopRecording(){
        bool alreadyPlayed = false;
        bool recordedMatch = false;
        if (recordedMatch)
        {
            alreadyPlayed = true;
            MainUI.manager.StopRecording();
        }
        if (alreadyPlayed)
        {
            MainUI.manager.replayButton.SetActive(true);
            MainUI.manager.questsButton.SetActive(false);
        }
        else
        {
            MainUI.manager.replayButton.SetActive(false);
        }
    }

	// Gives invincibility after revived
	public void EnterGodMode(){
		// EndGodMode runs through Invoke by name, so renaming that method breaks the call without
		// a compile error.
		godMode = true;
        Invoke("EndGodMode", 2f);
	}

	private void EndGodMode(){
		godMode = false;
	}

	/// <summary>
	/// Offers the gold chest only when a rewarded ad is ready; otherwise nothing happens. Clearing
	/// regularPause means a resume through Resume skips the countdown.
	/// </summary>
	public void ShowChestWindow (){
        if (HZIncentivizedAd.IsAvailable())
        {
            panelChest.SetActive(true);
            isPaused = true;
            regularPause = false;
            Invoke("EnableChestWindow", 1f);

            Stats.manager.goldChestTriggered = true;
        }
	}

	/// <summary>
	/// Closes the chest window and unpauses, then one second later plays the chest opening and pays
	/// out.
	/// </summary>
	public void ChestReward (){

		panelChest.SetActive(false);
        isPaused = false;
		Invoke ("ShowChestReward", 1f);

		Stats.manager.goldChestOpened = true;
	}

	private void ShowChestReward(){

		didOpenChest = true;
    	Level.manager.goldChest.GetChild(0).GetComponent<Animator>().SetTrigger("open");
        Level.manager.goldChest = null;

        // The int overload excludes the maximum, so the reward is 25 to 49.
        int rewardGift = Random.Range(25, 50);
		Stats.manager.ChangeBalance(rewardGift);
		MainUI.manager.giftRewardText.text = "+ $" + rewardGift; 
        MainUI.manager.giftReward.GetComponent<Animation>().Play ();
        Debug.Log("Gold Chest video rewarded!");
	}

	/// <summary>
	/// Pauses with regularPause cleared. HidePurchaseWindow and Escape unpause straight away,
	/// without a countdown.
	/// </summary>
	public void ShowPurchaseWindow(){

        Debug.Log("Showing Purchase window");

            isShowingPurchaseWindow = true;

            panelPurchase.SetActive(true);
            panelPurchase.transform.parent.GetComponent<Animation>().Play();

            manager.regularPause = false;
            manager.isPaused = true;
    }

    public void HidePurchaseWindow(){
        isShowingPurchaseWindow = false;
        // Unpauses directly, with no countdown, and leaves regularPause as it is.
        manager.isPaused = false;
        panelPurchase.SetActive(false);
    }

    /// <summary>
    /// Maps the stored gift level to an interval: 1 keeps 6 minutes, 2 gives 30 minutes, 3 gives
    /// one hour, 4 gives three hours, and 5 or more gives six hours. Level 0 or a negative level
    /// keeps the 6-hour default.
    /// </summary>
    private void SetGiftInterval()
    {

        giftLevel = PlayerPrefs.GetInt("gl");

        if (giftLevel == 2)
        {
            giftMinutesInterval = 30;
        }
        else if (giftLevel == 3)
        {
            giftHoursInterval = 1;
        }
        else if (giftLevel == 4)
        {
            giftHoursInterval = 3;
        } else if (giftLevel >= 5) {
            giftHoursInterval = 6;
        }
    }

    //Get date passed timespan in minutes
    System.TimeSpan timePassed()
    {
        currentDate = System.DateTime.Now;
        if (PlayerPrefs.HasKey("lts"))
        {
            long tempLastTime = System.Convert.ToInt64(PlayerPrefs.GetString("lts"));
            System.DateTime oldDate = System.DateTime.FromBinary(tempLastTime);
            return currentDate.Subtract(oldDate);
        }
        else
        {
            return System.TimeSpan.Zero;
        }
    }

	//Returns true if it's time to give first gift
	public bool isGiftAvailable()
    {
        // Reads the last timestamp as a binary DateTime string and adds the level's interval.
        // Without a stored timestamp, it starts from tick 0, so the gift is available. Example:
        // with a timestamp of 10:00 at level 4 the next gift is at 13:00, so at 12:59 remTime is
        // positive and the method returns false.
        System.DateTime tempCurrentDate = System.DateTime.Now;
        if (PlayerPrefs.HasKey("lts"))
        {
            lastTimeStamp = System.Convert.ToInt64(PlayerPrefs.GetString("lts"));
        }
        else
        {
            lastTimeStamp = 0;
        }
        System.DateTime oldDate = System.DateTime.FromBinary(lastTimeStamp);

        // Levels 1 and 2 count in minutes, and every other level counts in hours.
        if (giftLevel == 1)
        {
            nextGiftTime = oldDate.AddMinutes(giftMinutesInterval);
        }
        else if (giftLevel == 2)
        {
            nextGiftTime = oldDate.AddMinutes(giftMinutesInterval);
        }
        else
        {
            nextGiftTime = oldDate.AddHours(giftHoursInterval);
        }

        System.TimeSpan remTime = nextGiftTime - tempCurrentDate;

        if (remTime <= System.TimeSpan.Zero)
        {
            Debug.Log("<color=#FF00B8FF>First gift available!</color>", gameObject);
            return true;
        }
        else
        {
            Debug.Log("<color=#FF00B8FF>First gift unavailable!</color>", gameObject);
            return false;
        }
    }

}
