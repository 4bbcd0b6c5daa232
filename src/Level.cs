using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Level : MonoBehaviour {

	public static Level manager;
	public static int defaultDistance = 13; // Standard distance between player tile and enemy tiles
	/// <summary>
	/// Static so the no-repeat history outlives scene reloads; each list is cleared once every
	/// module of its theme has been used.
	/// </summary>
	public static List<int> pastCityModules = new List<int>(); // Store used city modules to not repeat
	public static List<int> pastMineModules = new List<int>(); // Store used mine modules to not repeat
	public static List<int> pastDesertModules = new List<int>(); // Store used desert modules to not repeat
	public static List<int> pastCanyonModules = new List<int>(); // Store used canyon modules to not repeat
	public static List<int> pastRanchModules = new List<int>(); // Store used ranch modules to not repeat
	public static List<int> pastCemeteryModules = new List<int>(); // Store used cemetery modules to not repeat

	[Header("Detalhes da Progressão")]
	public int karma; // Amount of karma caused - level is disturbed 
	public int checkpointLevel; // Track the level of the last station
	public int lastCheckpoint;// The checkpoint that should appear on real level
	/// <summary>
	/// Starts at -1 because NewLevel increments it, so the first real level shows as 0; the bank
	/// does not increment it.
	/// </summary>
	public int levelCount = -1; // Current level (Start with -1 because Awake with 0)
	/// <summary>
	/// Recomputed by SetCheckpoint from levelCount, so this initial value is replaced in Awake.
	/// </summary>
	int nextCheckpoint = 6; // Next level to generate the checkpoint
	public int enemyCount; // How many enemies are present in the level 
	public Text levelCounter; // UI info about level number and name
	public bool troubleTime; // If player has a lot of karma, this true is true 
	public bool isDark; // Define if the current map is dark or not
	public Transform levelGate; // Gates of the level
	public string levelTitle;

	[Header("Módulos")]
	public Transform[] tutorialModules; // Tutorial
	public Transform[] checkpointModules; // Station
	public Transform[] bankModules; // Bank
	public Transform[] karmaModules; // City when player has kamar type 1
	public Transform[] duelModules; // Duel between two enemies 
	public Transform[] cityModules; // City with common characters (karma type 0 to 5)
	public Transform[] mineModules; // Mine
	public Transform[] desertModules; // Desert
	public Transform[] canyonModules; // Canyon
	public Transform[] ranchModules; // Ranch
	public Transform[] cemeteryModules; // Cemetery

	[Header("Ponte")]
	public Transform levelConnector; // Connector between modules
	public Material[] groundMaterial = new Material[2]; // Ground tiles on levelConnector
	public Material[] sandGrounds; // First ground used
	public Material[] redGrounds; // Changed ground
	public Material[] earthGrounds; // Earth
	public Material[] grassGrounds; // 1st floor from Ranch
	public Material[] nightSandGrounds;
	// Ground type by level module

	[Header("Camera")]
	public Camera mainCamera;
	public Light mainLight;
	Color sandBackground = new Color32 (242, 214, 124, 255);
	Color nightSandBackground = new Color32 (90, 109, 90, 255);
	Color grassBackground = new Color32 (242, 244, 106, 255);
	Color canyonBackground = new Color32 (238, 180, 100, 255);
	Color earthBackground = new Color32 (58, 39, 35, 255);
	Color greenBackground = new Color32 (39, 49, 41, 255);
	public Color currentBackgroundColor;
	ObjectPool objectPool;

	[Header("Efeitos")]
	public Transform bloodPoolPrefab; // Blood shoting out when someone is shot
	public Transform bloodDropsPrefab; // Blood drops
	public Transform bloodSpillPrefab;
	public Transform bloodSplash;

	[Header("Itens de Interface 2D")]
	public Image bgUI;
	public Color[] bgUIcolors = new Color[2];
	public Text countrysideText; // "Loading" text
	public Text rewardText; // Reward when missing every shot
	public Text tapText; // Quick time event message
	public Image tapSprite; // Image on QTE

	public Text moneyCounter; // Increment money
	public Image pauseSprite;
	public Text countdown;
	public Transform boxKarma; // Store karma images 
	public Text troubleText; // Karma message
	public Image settingsSprite;
	public Color[] alertColors = new Color[2];

	[Header("Listas")]
	public Transform lastModule;
	public Vector3 firstTilePosition;
	public List<Transform> doorTiles; // Lucky tiles
	public List<Vector3> NPCforbiddenTiles; // Tiles that NPCs can't walk through or stop
	public List<Transform> demoCharactersList; // Demo characters shown on window button "Demo"
	public Transform goldChest; // Golden box chest
	public Transform gift; // Special drops in special levels
	public List<Transform> poster; // Posters on scene tiles
	public List<Transform> triggerList; // Trigger built-in environment(dynamite, gas, etc). Trigged by bullet shot and dynamite.
	public List<Transform> trapList; // Traps built-in environment(trees, rocks, etc). Trigged by steps and dynamite.
	public List<Transform> targetList; // All Animal and Character in the level
	public List<Transform> lastTile; // Tile list for last module added
	public List<Vector3> freeTiles; // Free tiles on scene and unreserved - Vector3 variable - Free to be used by NPCs and animals
	public List<Dancer> dancers; // List of dancers in level module
	public List<Civilian> civilians; // List of civilians in level module
	public List<Transform> lootInScene; // Loot on scene: animal or sack

	public int wanted; // Count every assault / crime committed by player
	public GameObject lastPurchaseTrigger;
	public List<int> lastCivilianStyles;

	public Vector3 newModulePosition; // Where the new module will be placed

	int lastModuleNumber;

	public Transform currentInterior; // Current interior tile

	public int lastWantedLevel; // Last wanted level called

	Character character;

	public bool tutorial; // On first time, player will play tutorial
	public bool wasTutorial;
	public int songNumber;
	int checkpointTheme;
	public int tutorialLevel;

	private Transform newModulePrefab; // Prefab City, Mine, Canyon, Desert, Ranch, Swap
	public int newModuleTheme; // Theme for the new module

	int lastKarmaModule;
	int lastDuelModule;

	/// <summary>
	/// 999 matches no theme in SetNewTheme, so the first call leaves newModuleTheme unchanged.
	/// </summary>
	public int lastModuleTheme = 999;
	static int lastCheckpointModule;
	static int lastCityModule;
	static int lastMineModule;
	static int lastDesertModule;
	static int lastCanyonModule;
	static int lastRanchModule;
	static int lastCemeteryModule;
	public List<int> pastLevelThemes;

	bool hadTrouble; // Player passing through some trouble
	public bool newBank; // Player has to go to the bank first
	public bool newCity; // Not in the city
	public bool newMine; // Not in the mine
	public bool newDesert; // Not in the desert
	public bool newCanyon; // Not in the canyon
	public bool newRanch; // Not in the ranch
	public bool newCemetery; // Not in the cemetery
	public bool duel; // Duel ready to start
	bool canBeOnDuel = true; // Check if last module is a station
	bool station; // Module just created as station

	bool bankPassed; // Don't come back to the bank

	float backgroundChangeDelay = 0;
	float lightChangeDelay = 0;

	int nextEagleFlight = 1; // Every x levels the eagle flights
	bool isEagleAvailable = true; // Eagle can fly on this level

	void Awake () {
		manager = this;
		levelCount = -1;

		// A missing key reads as 0, so a fresh install starts in the tutorial; NewLevel writes 1
		// once the tutorial has been played.
		if (PlayerPrefs.GetInt ("tutorial") == 0) {
			tutorial = true;
		}

		SetCheckpoint ();
	}

	void SortSong () {
		songNumber = Random.Range (0, 2);
	}

	void Start () {
		character = Character.controller;
		objectPool = ObjectPool.manager;

		if (tutorial) {
			wasTutorial = true;
			NewTutorial ();
		} else {
			NewLevel ();
		}
	}

	void SetCheckpoint () {
		
		// Level 0 and below skip the station sound and window, so the call from Awake shows
		// nothing.
		if (levelCount > 0) {
			Audio.manager.Play ("suspenseSimple02");

			MainUI.manager.windowStation.SetActive (true);
		}
		if (levelCount == nextCheckpoint) {
			
			// Advances the saved station number by one only when the level reaches the scheduled
			// checkpoint; the read below then picks up the new value.
			PlayerPrefs.SetInt (Parameters.checkpointLevel, (checkpointLevel + 1) * Parameters.checkpointSaveMultiplier);

			// Generate new station
			int t = Random.Range (0, checkpointModules.Length);
			// Rerolls until the station differs from the last one used; with a single checkpoint
			// module and lastCheckpointModule at 0 this never ends.
			while (t == lastCheckpointModule) {
				t = Random.Range (0, checkpointModules.Length);
			}
			PlayerPrefs.SetInt ("CptTh", t);

			Stats.manager.checkpointsReached++;
			Debug.Log ("Arrived on a new checkpoint!");
		}

		// The saved value is divided back by the same multiplier used when writing, so the stored
		// figure is always checkpointLevel times Parameters.checkpointSaveMultiplier; e.g. with a
		// multiplier of 3 a save of 12 reads back as station 4.
		checkpointLevel = PlayerPrefs.GetInt (Parameters.checkpointLevel) / Parameters.checkpointSaveMultiplier;
		checkpointTheme = PlayerPrefs.GetInt ("CptTh");

		// Stations spread out as the player progresses: every 6 levels below station 10, every 8
		// from 10 to 15, every 11 after. Each gap counts from the current levelCount, so from
		// level 6 at station 12 the next station is level 14.
		if (checkpointLevel < 10) {
			nextCheckpoint = (levelCount + 6);
		} else if (checkpointLevel >= 10 && checkpointLevel <= 15) {
			nextCheckpoint = (levelCount + 8);
		} else {
			nextCheckpoint = (levelCount + 11);
		}

		// The saved checkpoint is one level past the current one, so a restart resumes just after
		// the station instead of on station 0.
		lastCheckpoint = (levelCount + 1);
		//station up from previous level because it's not always worth to save on station 0.
		Debug.Log ("<color=#FF00B8FF>Next checkpoint on level: " + nextCheckpoint + "</color>");
	}

	/// <summary>
	/// Builds the next tutorial module in order, removes the previous one, and on the last module
	/// resets levelCount to 0 and leaves tutorial mode.
	/// </summary>
	public void NewTutorial () {

		int finalTutorialLevel = tutorialModules.Length;

		ClearLists ();

		// Check if player is sent to next level (even knowing he stil has to finish the tutorial)
		// Generate tutorial modules
		int _shots = Character.controller.shots;
		int _steps = Character.controller.steps;
		// Analytics only after the first tutorial module, keyed by the module just finished, e.g.
		// "tutorial_step02" after the second.
		if (tutorialLevel > 0) {
			string tutorialKey = "tutorial_step0" + tutorialLevel;
			Analytics.CustomEvent (tutorialKey, new Dictionary<string, object>
				{
					{ "steps", _steps },
					{ "shots", _shots }
				});
			Debug.Log ("Coletando progresso de tutorial: " + tutorialKey);
		}

		if (tutorialLevel < finalTutorialLevel) {

			targetList.Clear ();
			freeTiles.Clear ();
			NPCforbiddenTiles.Clear ();
			lootInScene.Clear ();
			trapList.Clear ();
			lastTile.Clear ();
			targetList.Add (character.transform);
			ClearKarma ();

			// Remove last module if it is not the first
			if (lastModule != null) {
				// The old module is destroyed after about three seconds so the player can still
				// walk off it while the connector animates.
				StartCoroutine (DestroyModule (lastModule.gameObject, 3f));
			}

			// Create tutorial module: select from array (trainning levels)
			Transform tutorialModulePrefab = tutorialModules [tutorialLevel];
			Transform tutorialTransform = Instantiate (tutorialModulePrefab, newModulePosition, Quaternion.identity);
			tutorialTransform.name = tutorialModulePrefab.name;
			firstTilePosition = tutorialTransform.position;

			lastModule = tutorialTransform;
			Debug.Log ("<color=#FF00B8FF><b>NEW TUTORIAL: " + tutorialTransform.name + "</b></color>");
			lastModuleTheme = newModuleTheme;
			// Relies on the module prefab keeping its gate as child 0 and the gate's label as the
			// gate's first child.
			levelGate = tutorialTransform.GetChild (0);
			levelGate.GetChild (0).GetComponent<TextMesh> ().text = "TUTORIAL";

			tutorialLevel++;

			// The first tutorial module has nothing before it, so only later ones get a connector.
			if (tutorialLevel > 1) {
				ConnectModules ();
			}

			if (tutorialLevel == finalTutorialLevel) {
				levelCount = 0;
				tutorial = false;
			}
		}
	}

	/// <summary>
	/// Resets per-level state before a module is built; the player is added back to targetList last
	/// so every level's target list starts with the player.
	/// </summary>
	void ClearLists () {
		SortSong ();

		Character.controller.isInside = false;

		if (duel) {
			duel = false;
			troubleTime = false;
		}

		wanted = 0;
		enemyCount = 0;

		demoCharactersList.Clear ();
		targetList.Clear ();
		poster.Clear ();
		triggerList.Clear ();
		trapList.Clear ();
		doorTiles.Clear ();
		freeTiles.Clear ();
		NPCforbiddenTiles.Clear ();
		dancers.Clear ();
		civilians.Clear ();
		lootInScene.Clear ();
		lastTile.Clear ();
		targetList.Add (character.transform);
	}

	/// <summary>
	/// Picks the next theme from the previous one with a roll of 1 to 10. Themes: 1 city, 2 mine, 3
	/// desert, 4 canyon, 5 ranch; 100 (station) is treated like city. For city: 1–4 stay in city,
	/// 5–8 desert, 9–10 ranch.
	/// </summary>
	void SetNewTheme () {

		int _moduleType = Random.Range (1, 11); // Sorteando um tema diferente a cada nova cena construída.

		Debug.Log ("Saindo da: " + lastModuleTheme);

		// City
		if (lastModuleTheme == 1 || lastModuleTheme == 100) {
			if (_moduleType <= 4) {
				newModuleTheme = 1;
			} else if (_moduleType >= 9) {
				newModuleTheme = 5;
			} else {
				newModuleTheme = 3;
			}
		}
		// Mine
		else if (lastModuleTheme == 2) {
			if (_moduleType <= 4) {
				newModuleTheme = 2;
			} else if (_moduleType >= 8) {
				newModuleTheme = 4;
			} else {
				newModuleTheme = 3;
			}
		}
		// Desert
		else if (lastModuleTheme == 3) {
			if (_moduleType <= 3) {
				newModuleTheme = 3;
			} else if (_moduleType >= 9) {
				newModuleTheme = 2;
			} else if (_moduleType > 3 && _moduleType < 6) {
				newModuleTheme = 4;
			} else if (_moduleType >= 6 && _moduleType < 8) {
				newModuleTheme = 1; // ir para cidade (ou fazenda)
			} else {
				newModuleTheme = 5; // ir para fazenda (ou cidade)
			}
		}
		// Canyon
		else if (lastModuleTheme == 4) {
			if (_moduleType <= 3) {
				newModuleTheme = 4;
			} else if (_moduleType >= 8) {
				newModuleTheme = 3;
			} else if (_moduleType > 3 && _moduleType < 7) {
				newModuleTheme = 1; // ir para cidade (pode ter deserto)
			} else {
				newModuleTheme = 2; // ir para mina (pode ter deserto)
			}
		}
		// Ranch
		else if (lastModuleTheme == 5) {
			if (_moduleType <= 3) {
				newModuleTheme = 5;
			} else if (_moduleType >= 8) {
				newModuleTheme = 3; // deserto depois da fazenda é um caminho
			} else if (_moduleType > 3 && _moduleType < 6) {
				newModuleTheme = 1; // cidade depois da fazenda é outro caminho
			} else {
				newModuleTheme = 5; // continuar na fazenda
			}
		}

		Debug.Log ("Numero sorteado: " + _moduleType + " e indo para: " + newModuleTheme);
	}

	// Run after player finish the line
	public void NewLevel () {

		tutorialLevel = 0;

		// Post-tutorial analytics cover the first levels after the tutorial; level 0 reports with
		// tutorialLevel, already reset to 0 just above.
		if (wasTutorial && levelCount < 6) {
			PlayerPrefs.SetInt ("tutorial", 1);

			string tutorialKey = string.Empty;
			if (levelCount == 0) {
				tutorialKey = "tutorial_step0" + tutorialLevel;
			} else {
				tutorialKey = "tutorial_post0" + levelCount;
			}

			// Check if player is sent to next level (even knowing he stil has to finish the tutorial)
			// Generate tutorial modules
			int _shots = Character.controller.shots;
			int _steps = Character.controller.steps;
			Analytics.CustomEvent (tutorialKey, new Dictionary<string, object>
				{
					{ "steps", _steps },
					{ "shots", _shots }
				});
			Debug.Log ("Coletando progresso pós-tutorial: " + tutorialKey);
		}

		newBank = false;
		Audio.manager.Stop ("saloonTheme");
		Audio.manager.Stop ("duelTheme");
	
		// A level right after a station cannot be a duel; station is consumed here so it only
		// blocks one level.
		if (station) {
			canBeOnDuel = false;
			station = false;
		} else {
			canBeOnDuel = true;
		}
			
		ClearLists ();

		SetNewTheme ();

		// Unlock Special achievements
		if (levelCount == 10) {
			Achievements.Unlock ("ACHIEVEMENT_ID_LEVEL_10");
			if (Stats.manager.snakeBites > 0) {
				Achievements.Unlock ("ACHIEVEMENT_ID_SNAKE_BITE");
			}
		} else if (levelCount == 20) {
			Achievements.Unlock ("ACHIEVEMENT_ID_LEVEL_20");
		} 
			
		if (lastModule != null) {
			StartCoroutine (DestroyModule (lastModule.gameObject, 3f));
		}

		// Unlock achievements when chicken dances
		if (lastModuleTheme == 1) {
			if (character.chosenChar == 2 || character.chosenChar == 20) {
				Achievements.Unlock ("ACHIEVEMENT_ID_HELP_FRIENDS", "Help your friends!");
			}
		}

		currentBackgroundColor = sandBackground;

		// Generate level modules: select from array
		if (newCity == true && newDesert == true && newMine == true && newCanyon == true) {
			int _randomBlocked = Random.Range (0, 5);
			if (_randomBlocked == 1) {
				newDesert = false;
				newMine = false;
				newCanyon = false;
			} else if (_randomBlocked == 2 || _randomBlocked == 3) {
				newCity = false;
				newMine = false;
				newCanyon = false;
			} else if (_randomBlocked == 4) {
				newDesert = false;
				newCity = false;
				newCanyon = false;
			} else {
				newDesert = false;
				newCity = false;
				newMine = false;
			}
		}
		if (newCity == true && newCemetery == true) {
			int _randomBlocked = Random.Range (0, 2);
			if (_randomBlocked == 0) {
				newCity = false;
			} else {
				newCemetery = false;
			}
		}
		if (newCity == true && newDesert == true && newRanch == true && newCanyon == true && newCemetery == true) {
			int _randomBlocked = Random.Range (0, 6);
			if (_randomBlocked == 1) {
				newDesert = false;
				newRanch = false;
				newCanyon = false;
				newCemetery = false;
			} else if (_randomBlocked == 2 || _randomBlocked == 3) {
				newCity = false;
				newRanch = false;
				newCanyon = false;
				newCemetery = false;
			} else if (_randomBlocked == 4) {
				newDesert = false;
				newCity = false;
				newCanyon = false;
				newCemetery = false;
			} else if (_randomBlocked == 5) {
				newDesert = false;
				newCity = false;
				newCanyon = false;
				newRanch = false;
			} else {
				newDesert = false;
				newCity = false;
				newRanch = false;
				newCemetery = false;
			}
		}
		if (newCity == true && newDesert == true && newRanch == true && newCanyon == true) {
			int _randomBlocked = Random.Range (0, 5);
			if (_randomBlocked == 1) {
				newDesert = false;
				newRanch = false;
				newCanyon = false;
			} else if (_randomBlocked == 2 || _randomBlocked == 3) {
				newCity = false;
				newRanch = false;
				newCanyon = false;
			} else if (_randomBlocked == 4) {
				newDesert = false;
				newCity = false;
				newCanyon = false;
			} else {
				newDesert = false;
				newCity = false;
				newRanch = false;
			}
		} else if (newCity == true && newDesert == true && newRanch == true) {
			int _randomBlocked = Random.Range (0, 5);
			if (_randomBlocked <= 1) {
				newDesert = false;
				newRanch = false;
			} else if (_randomBlocked == 2 || _randomBlocked == 3) {
				newCity = false;
				newRanch = false;
			} else if (_randomBlocked == 4) {
				newDesert = false;
				newCity = false;
			}
		} else if (newCity == true && newDesert == true && newMine == true) {
			int _randomBlocked = Random.Range (0, 5);
			if (_randomBlocked <= 1) {
				newDesert = false;
				newMine = false;
			} else if (_randomBlocked == 2 || _randomBlocked == 3) {
				newCity = false;
				newMine = false;
			} else if (_randomBlocked == 4) {
				newDesert = false;
				newCity = false;
			}
		} else if (newCanyon == true && newDesert == true && newMine == true) {
			int _randomBlocked = Random.Range (0, 5);
			if (_randomBlocked <= 1) {
				newDesert = false;
				newMine = false;
			} else if (_randomBlocked == 2 || _randomBlocked == 3) {
				newCanyon = false;
				newMine = false;
			} else if (_randomBlocked == 4) {
				newDesert = false;
				newCanyon = false;
			}
		} else if (newCanyon == true && newDesert == true && newCity == true) {
			int _randomBlocked = Random.Range (0, 5);
			if (_randomBlocked <= 1) {
				newDesert = false;
				newCity = false;
			} else if (_randomBlocked == 2 || _randomBlocked == 3) {
				newCanyon = false;
				newCity = false;
			} else if (_randomBlocked == 4) {
				newDesert = false;
				newCanyon = false;
			}
		} else if (newCity == true && newDesert == true) {
			int _randomBlocked = Random.Range (0, 2);
			if (_randomBlocked == 0) {
				newDesert = false;
			} else {
				newCity = false;
			}
		} else if (newMine == true && newDesert == true) {
			int _randomBlocked = Random.Range (0, 2);
			if (_randomBlocked == 0) {
				newMine = false;
			} else {
				newDesert = false;
			}
		} else if (newCanyon == true && newDesert == true) {
			int _randomBlocked = Random.Range (0, 2);
			if (_randomBlocked == 0) {
				newCanyon = false;
			} else {
				newDesert = false;
			}
		} else if (newCanyon == true && newMine == true) {
			int _randomBlocked = Random.Range (0, 2);
			if (_randomBlocked == 0) {
				newCanyon = false;
			} else {
				newMine = false;
			}
		}
		// Bank takes priority over any theme flag, then city, mine, desert, canyon, ranch,
		// cemetery; none set gives 0, later turned into city.
		if (newBank) {
			newModuleTheme = 97; // Bank
		} else if (newCity) {
			newModuleTheme = 1;
		} else if (newMine) {
			newModuleTheme = 2;
		} else if (newDesert) {
			newModuleTheme = 3;
		} else if (newCanyon) {
			newModuleTheme = 4;
		} else if (newRanch) {
			newModuleTheme = 5;
		} else if (newCemetery) {
			newModuleTheme = 6;
		} else {
			newModuleTheme = 0;
		}

		// Before the first level, the bank comes first if a gift is available or the "hfg" key is
		// unset; bankPassed prevents returning to it.
		if (levelCount < 0 && !bankPassed) {
			if (Game.manager.isGiftAvailable() || PlayerPrefs.GetInt ("hfg") == 0) {
				if (!newBank) {
					newModuleTheme = 97;
					Debug.Log ("<color=white>Starting in the bank</color>");
					newBank = true; // Going to the bank
				} 
			}
		}

		// Generate checkpoint: station 
		if (newBank == false && levelCount < 0 || levelCount == nextCheckpoint) {
			newModuleTheme = 100; // Checkpoint
			station = true;
			canBeOnDuel = false;

			if (levelCount == nextCheckpoint) {
				SetCheckpoint ();
			}
		}

		// Five or more karma turns the next non-station level into a trouble level; hadTrouble is
		// never cleared here, so afterwards no duel is rolled.
		if (!station && karma >= 5) {
			MainUI.manager.ShowCopsBanner ();
			troubleTime = true;
			hadTrouble = true;

			Achievements.Unlock ("ACHIEVEMENT_ID_TROUBLE");
		}

		// Generate Duel between two enemies
		if (canBeOnDuel && !hadTrouble && levelCount > 2 && karma < 5) {
			int x = Random.Range (0, 3);
			if (x == 0) {
				troubleTime = true;
				duel = true;
				newModuleTheme = 98;
				troubleText.text = LanguageDictionary.GetTranslation ("DUEL") + "!";
				Debug.Log ("<color=#FF00B8FF>Duel ahead!</color>");
				hadTrouble = true;
			}
		}

		if (newModuleTheme != 4) {
			Audio.manager.Stop ("waterfall");
		}

		if (newModuleTheme == 0) {
			newModuleTheme = 1;
		}

		isDark = false;
		switch (newModuleTheme) {
		case 0: // Sand desert default
			groundMaterial = sandGrounds;
			currentBackgroundColor = sandBackground;
			break;
		case 1: // City
			// Select city module prefab. Can't repeat the last
			groundMaterial = sandGrounds;
			currentBackgroundColor = sandBackground;
			var t = Random.Range (0, cityModules.Length);
			// Clears the history once every module has been used, then rerolls until the pick is
			// new and differs from the last one; the last-module check keeps the same module from
			// appearing twice in a row across the reset.
			if (pastCityModules.Count == cityModules.Length) {
				pastCityModules.Clear ();
			}
			while (pastCityModules.Contains (t) || t == lastCityModule) {
				t = Random.Range (0, cityModules.Length);
			}
			pastCityModules.Add (t);
			lastCityModule = t;
			newModulePrefab = cityModules [t];
			break;
		case 2: // Mine
			groundMaterial = earthGrounds;
			currentBackgroundColor = earthBackground;
			var s = Random.Range (0, mineModules.Length);
			if (pastMineModules.Count == mineModules.Length) {
				pastMineModules.Clear ();
			}
			while (pastMineModules.Contains (s) || s == lastMineModule) {
				s = Random.Range (0, mineModules.Length);
			}
			pastMineModules.Add (s);
			lastMineModule = s;
			newModulePrefab = mineModules [s];
			break;
		case 3: // Desert
			groundMaterial = sandGrounds;
			currentBackgroundColor = sandBackground;
			var u = Random.Range (0, desertModules.Length);
			if (pastDesertModules.Count == desertModules.Length) {
				pastDesertModules.Clear ();
			}
			while (pastDesertModules.Contains (u) || u == lastDesertModule) {
				u = Random.Range (0, desertModules.Length);
			}
			pastDesertModules.Add (u);
			lastDesertModule = u;
			newModulePrefab = desertModules [u];
			break;
		case 4: // Canyon
			Audio.manager.Play ("waterfall");
			groundMaterial = redGrounds;
			currentBackgroundColor = canyonBackground;
			var v = Random.Range (0, canyonModules.Length);
			if (pastCanyonModules.Count == canyonModules.Length) {
				pastCanyonModules.Clear ();
			}
			while (pastCanyonModules.Contains (v) || v == lastCanyonModule) {
				v = Random.Range (0, canyonModules.Length);
			}
			pastCanyonModules.Add (v);
			lastCanyonModule = v;
			newModulePrefab = canyonModules [v];
			break;
		case 5: // Ranch
			groundMaterial = grassGrounds;
			currentBackgroundColor = grassBackground;
			var w = Random.Range (0, ranchModules.Length);
			if (pastRanchModules.Count == ranchModules.Length) {
				pastRanchModules.Clear ();
			}
			while (pastRanchModules.Contains (w) || w == lastRanchModule) {
				w = Random.Range (0, ranchModules.Length);
			}
			pastRanchModules.Add (w);
			lastRanchModule = w;
			newModulePrefab = ranchModules [w];
			break;
		case 6: // Cemetery
			groundMaterial = nightSandGrounds;
			currentBackgroundColor = nightSandBackground;
			var x = Random.Range (0, cemeteryModules.Length);
			if (pastCemeteryModules.Count == cemeteryModules.Length) {
				pastCemeteryModules.Clear ();
			}
			while (pastCemeteryModules.Contains (x) || x == lastCemeteryModule) {
				x = Random.Range (0, cemeteryModules.Length);
			}
			pastCemeteryModules.Add (x);
			lastCemeteryModule = x;
			newModulePrefab = cemeteryModules [x];
			break;
		case 97: // Bank
			groundMaterial = sandGrounds;
			currentBackgroundColor = greenBackground;
			newModulePrefab = bankModules [Random.Range (0, bankModules.Length)];
			isDark = true;
			break;
		case 98: // Duel
			int _duelModuleType = 0;
			// Only desert has its own duel module at index 3; every other theme uses duel module
			// 0.
			if ((lastModuleTheme == 3)) {
				_duelModuleType = lastModuleTheme;
			} else {
				_duelModuleType = 0; // Rancho temporário
			}
			newModulePrefab = duelModules [_duelModuleType];
			break;
		case 100: // Checkpoint c/ a loja
			groundMaterial = sandGrounds;
			lastCheckpointModule = checkpointTheme;
			// Stations restore one life when the player has fewer than two and had no horse.
			if (character.lifeCount < 2 && !character.hadHorse) {
				character.lifeCount++;
				StartCoroutine (character.SetLife (character.lifeCount));
			}
			newModulePrefab = checkpointModules[checkpointTheme];
			break;
		case 99: // Last tutorial
			break;
		}

		// If no prefab was chosen, falls back to the first desert module.
		if (newModulePrefab == null) {
			newModuleTheme = 3;
			groundMaterial = sandGrounds;
			currentBackgroundColor = sandBackground;
			newModulePrefab = desertModules [0];
		}
		Transform newModuleTransform = Instantiate (newModulePrefab, newModulePosition, Quaternion.identity);
		newModuleTransform.name = newModulePrefab.name;
		firstTilePosition = newModuleTransform.position;

		lastModule = newModuleTransform;

		// Change the pastLevelThemes list
		if (!pastLevelThemes.Contains (newModuleTheme)) {
			// Only themes 0 to 3 count towards the three-themes achievement.
			if (newModuleTheme == 0 || newModuleTheme == 1 || newModuleTheme == 2 || newModuleTheme == 3) {
				pastLevelThemes.Add (newModuleTheme);
			}
			if (pastLevelThemes.Count >= 3) {
				Achievements.Unlock ("ACHIEVEMENT_ID_THREE_THEMES");
			}
		}

		// lastModuleTheme still holds the previous level here, so reaching any new level after a
		// duel counts the duel as won.
		if (lastModuleTheme == 98) {
			Achievements.Unlock ("ACHIEVEMENT_ID_DUEL_WON");
			Stats.manager.wonDuels++;
			Events.Increment (Events.wonDuels);
		}

		// Change levelConnector material (sand, rust, earth)
		int currentGroundMaterial = 0;
		for (int i = 0; i < levelConnector.childCount; i++) {
			if (levelConnector.GetChild (i).GetComponent<Renderer> () != null && groundMaterial [currentGroundMaterial] != null) {
				levelConnector.GetChild (i).GetComponent<Renderer> ().material = groundMaterial [currentGroundMaterial];
			}
			currentGroundMaterial++;
			if (currentGroundMaterial > 1) {
				currentGroundMaterial = 0;
			}
		}

		lastModuleTheme = newModuleTheme;

		if (!tutorial) {
			ChangeScenarioColor (currentBackgroundColor);
		}

		levelTitle = LanguageDictionary.GetTranslation ("Level") + " " + (levelCount + 1);
		// A station title uses the saved station number instead of the level number.
		if (levelCount == -1 || station) {
			levelTitle = LanguageDictionary.GetTranslation ("Station") + " " + checkpointLevel;
		}
		if (newModuleTheme == 97) {
			levelTitle = LanguageDictionary.GetTranslation ("Bank");
			bankPassed = true;
		}

		if (levelCount == 30 && character.lifeCount > 1) {
			Achievements.Unlock ("ACHIEVEMENT_ID_LEVEL_30");
		} else if (levelCount == 50 && character.lifeCount > 1) {
			Achievements.Unlock ("ACHIEVEMENT_ID_LEVEL_50");
		}

		// The bank does not count as a level, so the first real level still becomes level 0.
		if (newModuleTheme != 97) {
			levelCount++;
		}

		// Connect past to new module
		if (levelCount > 0) {
			ConnectModules ();
		}

		Debug.Log ("<color=white><b>LEVEL: " + levelCount + " (" + newModuleTransform.name + ")</b></color>");
	}

	private void ConnectModules () {
		levelConnector.position = character.currentPlayerTile;
		levelConnector.GetComponent<Animation> ().Play ();
	}

	/// <summary>
	/// Inside an interior only the background changes; the light is left as it is.
	/// </summary>
	public void ChangeScenarioColor (Color32 themeColor, bool changeFast = false) {

		if (!Character.controller.isInside) {
			StartCoroutine (ChangeBackgroundColor (themeColor, changeFast));
			StartCoroutine (ChangeLightIntensity ());
		} else {
			StartCoroutine (ChangeBackgroundColor (themeColor, changeFast));
		}

		if (isDark == true) {
			// Skips the last karma child, which is the trouble icon shown at five karma.
			for (int i = 0; i < (boxKarma.childCount - 1); i++) {
				boxKarma.GetChild (i).GetComponent<Image> ().color = Color.white;
			}
			tapText.color = Color.white;
			tapSprite.color = Color.white;
			bgUI.color = bgUIcolors [1];
			// Dark themes also stop the eagle from flying on this level.
			isEagleAvailable = false;
		} else {
			Color normalColor = Parameters.darkUI;
			for (int i = 0; i < (boxKarma.childCount - 1); i++) {
				boxKarma.GetChild (i).GetComponent<Image> ().color = normalColor;
			}
			tapText.color = Color.black;
			tapSprite.color = Color.black;
			bgUI.color = bgUIcolors [0];
			isEagleAvailable = true;
		}
	}

	/// <summary>
	/// Inside an interior the background goes to black; before the first level the change is
	/// instant.
	/// </summary>
	IEnumerator ChangeBackgroundColor (Color32 themeColor, bool changeFast = false) {
		if (levelCount < 0) {
			changeFast = true;
		}

		var newColor = (Color)themeColor;
		if (Character.controller.isInside) {
			newColor = Color.black;
		}

		if (changeFast) {
			mainCamera.backgroundColor = newColor;	
		} else {
			while (mainCamera.backgroundColor != newColor) {
				// The lerp factor grows each frame, so the colour reaches the target once it
				// passes 1 instead of only approaching it.
				backgroundChangeDelay += 0.1f * Time.deltaTime;
				mainCamera.backgroundColor = Color.Lerp (mainCamera.backgroundColor, newColor, backgroundChangeDelay);
				yield return 0;
			}
		}

		backgroundChangeDelay = 0;
	}

	IEnumerator ChangeLightIntensity () {
		float lightIntensity = 0.2f;
		if (newModuleTheme == 4) {
			lightIntensity = 0.15f;
		}
		// Level 0 and earlier set the light at once; later levels fade to 0.2, or 0.15 in the
		// canyon.
		if (levelCount <= 0) {
			mainLight.intensity = lightIntensity;
		} else {
			while (mainLight.intensity != lightIntensity) {
				lightChangeDelay += 0.5f * Time.deltaTime;
				mainLight.intensity = Mathf.Lerp (mainLight.intensity, lightIntensity, lightChangeDelay);
				yield return 0;
			}
		}

		lightChangeDelay = 0;
	}

	public void OpenGatesEvent () {
		StartCoroutine (OpenGates ());
	}

	public IEnumerator OpenGates () {

		GameEvents.ClearLevel ();

		// The eagle flies on level 1 and then every third level (4, 7, …), but a dark level skips
		// its turn without moving the schedule.
		if ((levelCount == nextEagleFlight) && isEagleAvailable) {
			StartCoroutine (Eagle.controller.Fly ());
			nextEagleFlight += 3;
		}

		yield return new WaitForSeconds (0.5f);

		if (levelGate != null) {

			// Child 2 of the gate is hidden and child 1 shown, which needs the gate to have at
			// least three children.
			if (levelGate.GetChild (2) != null) {
				levelGate.GetChild (2).gameObject.SetActive (false);
			}

			if (levelGate.GetChild (1) != null) {
				levelGate.GetChild (1).gameObject.SetActive (true);
			}
		}

		// Tiles of the finished module are released for NPCs and animals once the gates open.
		for (int i = 0; i < lastTile.Count; i++) {
			freeTiles.Add (lastTile [i].position);
		}
	}

	/// <summary>
	/// Waits whole seconds, so a time of 3 destroys after three seconds and a fractional time
	/// rounds up.
	/// </summary>
	IEnumerator DestroyModule (GameObject module, float time = 0f) {
		for (float destroyTimer = 0f; destroyTimer < time; destroyTimer++) {
			yield return new WaitForSeconds (1f);
		}
		Destroy (module);
	}

	public void ChangeKarma (int value = 1) {
		karma += value;
		boxKarma.GetComponent<Animation> ().Play ();

		// Below five, one karma icon per point; at five or more all icons hide and only child 5,
		// the trouble icon, shows, so boxKarma needs six children.
		if (karma < 5) {
			for (int i = 0; i < karma; i++) {
				boxKarma.GetChild (i).gameObject.SetActive (true);
			}
		} else {
			for (int i = 0; i < (boxKarma.childCount - 1); i++) {
				boxKarma.GetChild (i).gameObject.SetActive (false);
			}
			boxKarma.GetChild (5).gameObject.SetActive (true);
		}
	}

	public void ClearKarma () {
		karma = 0;
		troubleTime = false;

		for (int i = 0; i < boxKarma.childCount; i++) {
			boxKarma.GetChild (i).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Type 0 drops small blood drops; any other type also plays the splash and uses a blood pool.
	/// Nothing happens when blood is disabled.
	/// </summary>
	public void DropBlood (Vector3 tile, int bloodType = 0, Transform parent = null) {
		if (Game.manager.isBloodEnable) {
			Transform blood;
			if (bloodType == 0) {
				blood = objectPool.bloodDrops;
			} else {
				bloodSplash.position = tile;
				bloodSplash.GetChild (0).GetComponent<ParticleSystem> ().Play ();
				blood = objectPool.bloodPool;
			}

			Transform bloodTransform = objectPool.request (blood, tile, Vector3.zero);

			if (parent != null) {
				bloodTransform.parent = parent;
			}

			StartCoroutine (SpillBlood (tile));
		}
	}

	public IEnumerator SpillBlood (Vector3 tile) {
		bloodSpillPrefab.gameObject.SetActive (true);
		bloodSpillPrefab.localPosition = tile;

		// The spill stays visible for about an eighth of a second, since the timer grows four
		// times faster than real time.
		for (float delay = 0f; delay < 0.5f; delay += (4 * Time.deltaTime)) {
			yield return 0;
		}

		bloodSpillPrefab.gameObject.SetActive (false);
	}

	public void DropLoot (Vector3 lootTile, int lootType = 0, int chance = 2, Transform lootParent = null) {

		bool instantiateLoot = true;

		// Type 0 means random between 0 and 1, so loot type 0 is only chosen by that roll.
		if (lootType == 0) {
			lootType = Random.Range (0, 2);
		}

		// Skips a tile that already holds loot, so two kills on one tile drop at most once.
		for (int i = 0; i < lootInScene.Count; i++) {
			//loopar na lootInScene, se a posição existir (porque algum outro animal foi acertado e morreu naquela tile), não instanciar
			if (lootInScene [i].position == lootTile) {
				instantiateLoot = false;
			}
		}

		if (instantiateLoot) {
			// Drops with a chance of one in chance, one in two by default.
			int random = Random.Range (0, chance);
			if (random == 0) {
				Transform lootTransform = objectPool.request (objectPool.loot [lootType], lootTile, Vector3.zero);
				lootTransform.name = objectPool.loot [lootType].name;
				lootTransform.position = lootTile;
				if (lootParent != null) {
					lootTransform.parent = lootParent;
				}
				lootInScene.Add (lootTransform);
			}
		}
	}

	public void Shit (Vector3 tile, float shitScale = 1f) {
		Audio.manager.Play ("animalFart");
		Transform shitTransform = ObjectPool.manager.request (ObjectPool.manager.shit, tile, Vector3.zero);
		shitTransform.localScale = new Vector3 (shitScale, shitScale, shitScale);
	}

	/// <summary>
	/// The player only needs the tile in freeTiles; NPCs also need it outside NPCforbiddenTiles and
	/// away from the player's tile.
	/// </summary>
	public bool isTileFree (Vector3 tilePosition, bool isNPC = false) {

		if (!isNPC) {
			if (freeTiles.Contains (tilePosition)) {
				return true;
			} else {
				return false;
			}
		} else {
			if (freeTiles.Contains (tilePosition) && !NPCforbiddenTiles.Contains (tilePosition) && tilePosition != character.currentPlayerTile) {
				return true;
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// Any non-animal target on the tile occupies it; an animal only does when it is a cow, and
	/// only the first target found on the tile is checked.
	/// </summary>
	public bool tileHasSomeone (Vector3 tilePosition) {
		//loopar na lista de targets, se tiver algum nessa tile, mandar a porra da galinha pular mais uma vez
		for (int i = 0; i < targetList.Count; i++) {
			if (targetList [i].position == tilePosition) {
				if (targetList [i].GetComponent<Animal> () != null) {
					if (targetList [i].GetComponent<Animal> ().cow) {
						return true;
					} else {
						if (targetList [i].GetComponent<Animal> ().cow) {
							return true;
						} else {
							return false;
						}
					}
				} else {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Adds the tile only once, so freeTiles keeps no duplicates through this method.
	/// </summary>
	public void MakeTileFree (Vector3 tilePosition) {
		// Se ninguém está marcado na tile e a tile não está livre... liberar! Senão, continua ocupada.
		if (!freeTiles.Contains (tilePosition)) {
			freeTiles.Add (tilePosition);
		}
	}
}
