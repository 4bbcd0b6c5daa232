/*
 * Picks three quests out of eleven kinds, stores their ids and reward flags in PlayerPrefs, and
 * shows each quest's title, reward, progress text and progress bar. Start reads the quest level
 * from "ql" and calls SetQuests, which reloads or rerolls the ids and fills in goals and titles.
 * Start then runs RefreshQuestStatus once: it reads live counters from Stats and Character, clamps
 * and draws progress, and after game over starts QuestReward for each quest that has newly reached
 * its goal, two seconds apart. QuestReward animates the bar and pays out; once all three slots are
 * done it raises the level and sets "aQc", so the next SetQuests draws a fresh set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Missions : MonoBehaviour 
{
	/// <summary>
	/// Static handle assigned in Awake, so other scripts can reach the single instance.
	/// </summary>
	public static Missions manager;

	public int questLevel;
	public int completedQuests;
	/// <summary>
	/// Guards RefreshLanguage so the text arrays are translated only once; a second pass would feed
	/// already translated text back into GetTranslation.
	/// </summary>
	private bool languageSet;
	private bool alreadyShowedGameOver;

	/// <summary>
	/// Quest ids from 0 to 10, one per slot; slot 0, 1 and 2 are saved under "fQ", "sQ" and "tQ"
	/// and share their index with every UI array below.
	/// </summary>
	private int[] activeQuests = new int[3];
	/// <summary>
	/// Exclusive upper bound for the integer Random.Range, so rolled ids run from 0 to 10, matching
	/// the switch cases.
	/// </summary>
	private int storedQuests = 11;

	public GameObject[] questContainers = new GameObject[3];
	public Image[] questBg = new Image[3];
	public Text[] questTitle = new Text[3];
	public Text[] progressText = new Text[3];
	public Text[] questRewardValue = new Text[3];
	public GameObject[] trace = new GameObject[3];

	public RectTransform[] progressBar = new RectTransform[3];
	/// <summary>
	/// Width and height of a full bar; progress scales only the width.
	/// </summary>
	private Vector2 fullBarScale = new Vector2(222, 18);
	/// <summary>
	/// A rewarded slot has been paid, either in this run or per the prefs flags; the completed flag
	/// also pins the shown progress at the goal.
	/// </summary>
	private bool[] questRewarded = new bool[3];
	public bool[] questCompleted = new bool[3];
	private int[] questGoal = new int[3];
	private int[] questProgress = new int[3];
	private int[] progressPercent = new int[3];
	private float[] progressBarScale = new float[3];
	private int[] questReward = new int[3];

	/// <summary>
	/// Indexed by the switch in SetQuests, not by quest id; quest 3, for example, pairs description
	/// 1 with ending 2.
	/// </summary>
	private string[] descriptions 		= 	{"Kill", "Destroy", "Reach the next checkpoint", "Explode", "Clear", "Get kicked by a horse", "Dig", "Win", "Make", "Walk"};
	private string[] descriptionEnds 	= 	{"bandits", "cactus", "boxes", "barrels", "scenarios", "gold nugget", "gold nuggets", "DUEL", "dollars", "steps forward"};

	public Color[] questColor = new Color[2];
	public Sprite[] questSprite = new Sprite[2];
	public bool justShowQuests = true;

	void Awake ()
	{
		manager = this;
	}

	void Start () 
	{		
		completedQuests = 0;
		// GetInt gives 0 for a missing key, so a first run gets level 0, which is raised to 1 and
		// saved.
		questLevel = PlayerPrefs.GetInt("ql");
		if (questLevel <= 0) 
		{
			questLevel = 1;
			PlayerPrefs.SetInt("ql", 1);
		}

		// SetQuests has to run before the coroutine, because it fills questGoal, which
		// RefreshQuestStatus divides by.
		SetQuests();
		StartCoroutine(RefreshQuestStatus());
	}

	void RefreshLanguage ()
	{
		if (!languageSet)
		{
			descriptions[0] = LanguageDictionary.GetTranslation(descriptions[0]);
			descriptions[1] = LanguageDictionary.GetTranslation(descriptions[1]);
			descriptions[2] = LanguageDictionary.GetTranslation(descriptions[2]);
			descriptions[3] = LanguageDictionary.GetTranslation(descriptions[3]);
			descriptions[4] = LanguageDictionary.GetTranslation(descriptions[4]);
			descriptions[5] = LanguageDictionary.GetTranslation(descriptions[5]);
			descriptions[6] = LanguageDictionary.GetTranslation(descriptions[6]);
			descriptions[7] = LanguageDictionary.GetTranslation(descriptions[7]);
			descriptions[8] = LanguageDictionary.GetTranslation(descriptions[8]);
			descriptions[9] = LanguageDictionary.GetTranslation(descriptions[9]);

			descriptionEnds[0] = LanguageDictionary.GetTranslation(descriptionEnds[0]);
			descriptionEnds[1] = LanguageDictionary.GetTranslation(descriptionEnds[1]);
			descriptionEnds[2] = LanguageDictionary.GetTranslation(descriptionEnds[2]);
			descriptionEnds[3] = LanguageDictionary.GetTranslation(descriptionEnds[3]);
			descriptionEnds[4] = LanguageDictionary.GetTranslation(descriptionEnds[4]);
			descriptionEnds[5] = LanguageDictionary.GetTranslation(descriptionEnds[5]);
			descriptionEnds[6] = LanguageDictionary.GetTranslation(descriptionEnds[6]);
			descriptionEnds[7] = LanguageDictionary.GetTranslation(descriptionEnds[7]);
			descriptionEnds[8] = LanguageDictionary.GetTranslation(descriptionEnds[8]);
			descriptionEnds[9] = LanguageDictionary.GetTranslation(descriptionEnds[9]);

			languageSet = true;
		}
	}

	public void SetQuests ()
	{	
		// Translation has to happen before the titles below are built from these arrays.
		RefreshLanguage();

		int hadQuests = PlayerPrefs.GetInt("hadQuests");
		int aQc = PlayerPrefs.GetInt("aQc");

		if (hadQuests != 0) //VERIFICA SE É A PRIMEIRA VEZ QUE JOGA E CASO SEJA, SORTEA MISSÕES
		{
			// QuestReward sets "aQc" to 1 only when all three quests are done; while it is 0, the
			// saved set is still current and is reloaded as is.
			if (aQc == 0)
			{
				Debug.Log("<color=white>Loading quests...</color>", gameObject);
				activeQuests[0] = PlayerPrefs.GetInt("fQ");
				activeQuests[1] = PlayerPrefs.GetInt("sQ");
				activeQuests[2] = PlayerPrefs.GetInt("tQ");
			}
			else
			{
				SortQuests();
			}
		}
		else
		{
			SortQuests();
		}

		for (int i = 0; i < activeQuests.Length; i++) //SEMPRE ALINHA O TEXTO CONFORME O NÚMERO SORTEADO
		{
			switch (activeQuests[i])
			{
			//ATIRE 5*Q_LVL VEZES NOS BANDIDOS
			case 0:
				// The goal grows with the level: at level 3 this asks for 15 bandits.
				questGoal[i] = 5 * questLevel;
				questReward[i] = 25;
				questTitle[i].text = descriptions[0] + " " + questGoal[i] + " " + descriptionEnds[0];
				break;

			//DESTRUA 3*Q_LVL CACTOS NAS FASES
			case 1:
				questGoal[i] = 3 * questLevel;
				questReward[i] = 20;
				questTitle[i].text = descriptions[1] + " " + questGoal[i] + " " + descriptionEnds[1];
				break;

			//ALCANÇE O PRÓXIMO CHECKPOINT
			case 2: 
				// Checkpoint, barrel, horse-kick and duel goals stay fixed at every level.
				questGoal[i] = 1;
				questReward[i] = 15;
				questTitle[i].text = descriptions[2];
				break;

			//DESTRUA 2*Q_LVL CAIXAS NAS FASES
			case 3: 
				questGoal[i] = 2 * questLevel;
				questReward[i] = 15;
				questTitle[i].text = descriptions[1] + " " + questGoal[i] + " " + descriptionEnds[2];
				break;

			//EXPLODA 2 BARRIS DE TNT NAS FASES 
			case 4: 
				questGoal[i] = 2;
				questReward[i] = 20;
				questTitle[i].text = descriptions[3] + " " + questGoal[i] + " " + descriptionEnds[3];
				break;

			//COMPLETE 3*Q_LVL CENÁRIOS NAS FASES
			case 5: 
				questGoal[i] = 3 * questLevel;
				questReward[i] = 20;
				questTitle[i].text = descriptions[4] + " " + questGoal[i]+ " " + descriptionEnds[4];
				break;

			//SEJA CHUTADO POR UM CAVALO
			case 6: 
				questGoal[i] = 1;
				questReward[i] = 15;
				questTitle[i].text = descriptions[5];
				break;

			//DESENTERRE Q_LVL PEPITAS NAS FASES
			case 7: 
				questGoal[i] = questLevel;
				questReward[i] = 15;
				// The singular ending is used at level 1 and the plural one above it.
				if (questGoal[i] > 1) {
					questTitle[i].text = descriptions[6] + " " + questGoal[i] + " " + descriptionEnds[6];
				} else {
					questTitle[i].text = descriptions[6] + " " + questGoal[i] + " " + descriptionEnds[5];
				}
				break;

			//COMPLETE 1 DUELO
			case 8: 
				questGoal[i] = 1;
				questReward[i] = 20;
				questTitle[i].text = descriptions[7] + " " + questGoal[i] + " " + descriptionEnds[7];
				break;

			//FIANCE 10*Q_LVL DÓLARES NAS FASES 
			case 9: 
				questGoal[i] = 10 * questLevel;
				questReward[i] = 10;
				questTitle[i].text = descriptions[8] + " " + questGoal[i] + " " + descriptionEnds[8];
				break;

			//CAMINHE 50*Q_LVL PASSOS NAS FASES
			case 10: 
				questGoal[i] = 50 * questLevel;
				// Steps are capped at 250, a goal first reached at level 5 (50 × 5).
				if (questGoal[i] > 250) 
				{
					questGoal[i] = 250;
				}
				questReward[i] = 15;
				questTitle[i].text = descriptions[9] + " " + questGoal[i] + " " + descriptionEnds[9];
				break;
			}

			// The display starts at zero here; RefreshQuestStatus then writes the real progress
			// and bar width.
			questRewardValue[i].text = "$" + questReward[i];
			progressText[i].text = 0 + "/" + questGoal[i];
			progressPercent[i] = 0 / questGoal[i];
			progressBar[i].sizeDelta = Vector2.zero;
		}

		Debug.Log("<color=white>First Quest: " + questTitle[0].text + " / Second Quest: " + questTitle[1].text + " / Third Quest: " + questTitle[2].text + "</color>");
	}

	public void SortQuests()
	{
		Debug.Log("<color=white>GENERATING QUESTS...</color>", gameObject);
		// Each slot is rolled, then rerolled until it differs from all three ids saved for the
		// previous set. On a first run all three keys read 0, so only id 0 is kept out.
		activeQuests[0] = Random.Range(0, storedQuests);
		activeQuests[1] = Random.Range(0, storedQuests);
		activeQuests[2] = Random.Range(0, storedQuests);

		while (activeQuests[0] == PlayerPrefs.GetInt("fQ") || activeQuests[0] == PlayerPrefs.GetInt("sQ") || activeQuests[0] == PlayerPrefs.GetInt("tQ"))
		{
			activeQuests[0] = Random.Range(0, storedQuests);
		}
		while (activeQuests[1] == PlayerPrefs.GetInt("fQ") || activeQuests[1] == PlayerPrefs.GetInt("sQ") || activeQuests[1] == PlayerPrefs.GetInt("tQ"))
		{
			activeQuests[1] = Random.Range(0, storedQuests);
		}
		while (activeQuests[2] == PlayerPrefs.GetInt("fQ") || activeQuests[2] == PlayerPrefs.GetInt("sQ") || activeQuests[2] == PlayerPrefs.GetInt("tQ"))
		{
			activeQuests[2] = Random.Range(0, storedQuests);
		}

		// Then the three slots are made distinct from each other, still apart from the previous
		// set; with 11 ids and at most 5 excluded these loops always end.
		while (activeQuests[1] == activeQuests[0] || activeQuests[1] == PlayerPrefs.GetInt("fQ") || activeQuests[1] == PlayerPrefs.GetInt("sQ") || activeQuests[1] == PlayerPrefs.GetInt("tQ"))
		{
			activeQuests[1] = Random.Range(0, storedQuests);
		}

		while (activeQuests[2] == activeQuests[0] || activeQuests[2] == activeQuests[1] || activeQuests[2] == PlayerPrefs.GetInt("fQ") || activeQuests[2] == PlayerPrefs.GetInt("sQ") || activeQuests[2] == PlayerPrefs.GetInt("tQ"))
		{
			activeQuests[2] = Random.Range(0, storedQuests);
		}

		for (int i = 0; i < activeQuests.Length; i++)
		{
			// Hides the completed markers left over from the previous set.
			trace[i].SetActive(false);
		}

		//SETA O VALOR DA MISSÃO NAS PREFS
		PlayerPrefs.SetInt("fQ", activeQuests[0]);
		PlayerPrefs.SetInt("sQ", activeQuests[1]);
		PlayerPrefs.SetInt("tQ", activeQuests[2]);
		// "hadQuests" records that a set exists; the three reward flags and "aQc" are cleared so
		// the new set starts unpaid and unfinished.
		PlayerPrefs.SetInt("hadQuests", 1);	
		PlayerPrefs.SetInt("fQc", 0);
		PlayerPrefs.SetInt("sQc", 0);
		PlayerPrefs.SetInt("tQc", 0);
		PlayerPrefs.SetInt("aQc", 0);
	}

	/// <summary>
	/// Makes one pass over the slots rather than looping every frame; it yields only while a reward
	/// is starting.
	/// </summary>
	public IEnumerator RefreshQuestStatus ()
	{	
		for (int i = 0; i < activeQuests.Length; i++)
		{
			//VERIFICA SE BONUS JÁ FOI RECEBIDO OU NÃO
			if (i == 0 && PlayerPrefs.GetInt("fQc") == 1)
			{
				questRewarded[i] = true;
			}

			if (i == 1 && PlayerPrefs.GetInt("sQc") == 1)
			{
				questRewarded[i] = true;
			}

			if (i == 2 && PlayerPrefs.GetInt("tQc") == 1)
			{
				questRewarded[i] = true;
			}
			
			if (questRewarded[i])
			{
				questCompleted[i] = true;
			}

			// Maps each quest id to its counter in the same order as the cases in SetQuests.
			switch (activeQuests[i])
			{
				case 0: questProgress[i] = Stats.manager.killedBandits; 			break;
				case 1: questProgress[i] = Stats.manager.destroyedCactus; 			break;
				case 2: questProgress[i] = Stats.manager.checkpointsReached; 		break;
				case 3: questProgress[i] = Stats.manager.destroyedBoxes; 			break;
				case 4: questProgress[i] = Stats.manager.explodedBarrels; 			break;
				case 5: questProgress[i] = Stats.manager.completedLevels; 			break;
				case 6:	questProgress[i] = Stats.manager.horseKicks;				break;
				case 7: questProgress[i] = Stats.manager.dugNuggets; 				break;
				case 8: questProgress[i] = Stats.manager.wonDuels; 					break;
				case 9: questProgress[i] = Stats.manager.rewards; 					break;
				case 10: questProgress[i] = Character.controller.stepsForward;		break;
			}
			
			//LIMITA O VALOR DE MISSÃO FEITA
			if (questProgress[i] > questGoal[i] || questCompleted[i])
			{
				questProgress[i] = questGoal[i];
			}
			
			progressText[i].text = questProgress[i] + "/" + questGoal[i];
			// Integer math truncates the percent. With 7 of 15 done, 700 / 15 gives 46, and the
			// bar width is 222 × 46 / 100 = 102.12.
			progressPercent[i] = questProgress[i] * 100 / questGoal[i];
			progressBarScale[i] = fullBarScale.x * progressPercent[i] / 100;
			if (questRewarded[i])
			{
				trace[i].SetActive(true);
			}
			progressBar[i].sizeDelta = new Vector2 (progressBarScale[i], fullBarScale.y);
		
			// A reward is paid only once the game is over, and only for a slot that is unpaid. The
			// two-second wait staggers the reward animations one after another.
			if (questProgress[i] == questGoal[i] && !questCompleted[i] && Game.manager.isOver && !questRewarded[i]) //REWARD DA MISSÃO CASO COMPLETADA
			{
				StartCoroutine(QuestReward(i));

				yield return new WaitForSeconds(2f);
			}
		}

		if (Game.manager.isOver && !alreadyShowedGameOver) 
		{
			float duration;
			// The longer delay leaves time for the reward animation before the game-over screen
			// opens.
			if (completedQuests > 0)
			{
				duration = 2.5f;
			}
			else 
			{
				duration = 1f;
			}

			Invoke("DelayedGameOver", duration);
		}
	}

	void DelayedGameOver ()
	{
		Game.manager.ShowGameOver();
		alreadyShowedGameOver = true;
	}
		
	IEnumerator QuestReward (int questNumber) //RECOMPENSA O JOGADOR CASO COMPLETE UMA MISSAO
	{
		// The bar refills from zero at 250 units per second, taking about 0.9 s for 222 units; the
		// line after the loop snaps it to the exact width, since the last step overshoots.
		progressBarScale[questNumber] = 0;
		while (progressBarScale[questNumber] < fullBarScale.x) 
		{					
			yield return 0;
			progressBarScale[questNumber] += 250 * Time.deltaTime;
			progressBar[questNumber].sizeDelta = new Vector2 (progressBarScale[questNumber], fullBarScale.y);
		}
		progressBar[questNumber].sizeDelta = new Vector2 (fullBarScale.x, fullBarScale.y);		

		Audio.manager.Play("paperRip");		

		// Pays the slot's reward set in SetQuests, for example $25 for the bandit quest.
		Stats.manager.ChangeBalance(questReward[questNumber]);
		questRewarded[questNumber] = true;

		// Saves the paid flag under the slot's key, so RefreshQuestStatus restores it in later
		// sessions.
		if (questNumber == 0)
		{
			PlayerPrefs.SetInt("fQc", 1);
		}
		
		if (questNumber == 1)
		{
			PlayerPrefs.SetInt("sQc", 1);
		}
		
		if (questNumber == 2)
		{			
			PlayerPrefs.SetInt("tQc", 1);
		}
		
		questCompleted[questNumber] = true;
		questRewardValue[questNumber].GetComponent<Animation>().Play();
		trace[questNumber].SetActive(true);
		// Counts quests paid in this run; RefreshQuestStatus uses it to choose the game-over
		// delay.
		completedQuests += 1;

		Debug.Log("<color=white>Quest " + (questNumber + 1) + " completed! " + questTitle[questNumber].text + "</color>", gameObject);

		// The level rises only when all three slots are done; "ql" keeps the new level, and "aQc"
		// makes the next SetQuests roll a new set.
		if (questCompleted[0] && questCompleted[1] && questCompleted[2]) 
		{
			questLevel += 1;
			PlayerPrefs.SetInt("aQc", 1);
			PlayerPrefs.SetInt("ql", questLevel);
			Debug.Log("<color=white>ALL QUESTS COMPLETED!</color>", gameObject);
		}
	}
}
