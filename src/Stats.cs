using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Per-match counters plus saving of lifetime totals, records and bank balance. Money and record
/// values are written multiplied by Parameters.standardSaveMultiplier and divided by it when read
/// back.
/// </summary>
public class Stats : MonoBehaviour
{
    public static Stats manager;
    
    /// <summary>
    /// Lifetime totals are read once in CheckStats. SaveStats writes this snapshot plus the match
    /// count, so saving twice in a match does not count the match twice.
    /// </summary>
    private int initialCactus, initialBarrels, initialBandits, initialBoxes, initialLevels, initialTraps, initialWantedPosters;
    private int bestLevel, mostBanditsKilled, weaponType;
    
    [Header ("Stats")]
    public int killedBandits;       //number of bandits killed in the match
    public int killedInnocents;     //number of innocents killed in the match
    public int killedBanditsOnSecondChance;     //number of bandits killed in situations in which you could press restart
    public int checkpointsReached;  //number of checkpoints reached in the match
    public int dugNuggets;          //number of gold nuggets dug in the match
    public int wonDuels;            //number of duels won in the match
    public int wantedPosters;       //number of wanted posters destroyed
    public int destroyedCactus;     //number of cactus destroyed in the match
    public int explodedBarrels;     //number of barrels exploded in the match
    public int destroyedBoxes;      //number of boxes destroyed in the match
    public int completedLevels;     //number of levels passed in the match
    public int hardHits;            //number of times the player got hurt in the match
    public int traps;               //number of times the character got by traps
    public int snakeBites;          //number of times the character got by snake bites
    public int horseKicks;          //number of times the character got by horse kicks
    
    public bool bankGiftAvailable;  //check if the bank balance is 0 to enable the gift button
    public bool bankGiftTaken;      //check if the player pressed the reset button
    public bool goldChestAvailable; //check if the player can get the gold chest
    public bool goldChestTriggered; //check if the player already touched the gold chest
    public bool goldChestOpened;    //check if the player opened the gold chest to stop the cacth up timer
    public bool revivedWithVideo;  //check if the player revived with video
    public bool revivedWithCurrency;  //check if the player revived with in-game currency
    
    public bool IAPcharacterTriggered;
    public bool IAPweaponTriggered;
    public bool IAPupgradeTriggered;
    public bool IAPhorseTriggered;
    
    public GameObject moneyBox;
    public Text moneyCounter;
    
    [Header ("Bank Stats")] 
    public int rewards, expenses, currentMatchBalance, initialBankBalance, totalBankBalance;

    Character character;
    
    bool newLevelRecord;

    int individualSaveMultiplier = 1;
    int weaponSaveMultiplier = 1;
    
    /// <summary>
    /// Money gained and spent since the last SaveMoney. SaveMoney reports these amounts to
    /// analytics and then zeroes them.
    /// </summary>
    uint currencySourceAmount;
    uint currencySinkAmount;

    bool submittedScores;
    
    public Image mugshot;
    public Sprite[] characterMugshots;
    public Sprite[] characterColorMugshots;
    public Text charName;
    
    public Text levelTitle;
    public Text actualLevelText;
    public Text bestLevelText;
    public Text bestLevelTitle;
    public Text statsNote;
    
    void Awake () 
    {
        // Assigned in Awake so that Start methods, including CheckStats here, can reach
        // Stats.manager.
        manager=this;
    } 

    void Start () 
    {
        //get the character so far selected and the character created at the showcase
        character = Character.controller;
        CheckStats();    
    }

    /// <summary>
    /// Reloads the saved values and resets the counter display. totalBankBalance starts equal to
    /// the stored balance, so with multiplier m a stored 500 × m reads back as 500.
    /// </summary>
    public void CheckStats () 
    {
        //INITIAL VALUES
        initialBankBalance=PlayerPrefs.GetInt(Parameters.bankBalance) / Parameters.standardSaveMultiplier;
        
        initialCactus=PlayerPrefs.GetInt("ltCactus");
        initialBarrels=PlayerPrefs.GetInt("ltBarrels");
        initialBandits=PlayerPrefs.GetInt("ltBandits");
        initialBoxes=PlayerPrefs.GetInt("ltBoxes");
        initialLevels=PlayerPrefs.GetInt("ltLevels");
        initialTraps=PlayerPrefs.GetInt("ltTraps");
        initialWantedPosters=PlayerPrefs.GetInt("ltWantedPosters");
        
        weaponType=PlayerPrefs.GetInt("cw");

        //RECORDS
        bestLevel=PlayerPrefs.GetInt (Parameters.bestLevel) / Parameters.standardSaveMultiplier;
        mostBanditsKilled=PlayerPrefs.GetInt (Parameters.killedBandits) / Parameters.standardSaveMultiplier;

        //set actual bank balance and bank counter
        totalBankBalance=initialBankBalance;
        moneyCounter.text = "$"+manager.initialBankBalance.ToString();
            
        InitialMoney();
    }
    
    //get starter money for new players
    void InitialMoney()
    {
        //check if the player has started a game
        int startedGames = PlayerPrefs.GetInt("started_games");

        //check if the player has passed the tutorial
        int tutorialPassed = PlayerPrefs.GetInt("tutorial");

        //check if initial money has been issued
        int hasInitialMoney = PlayerPrefs.GetInt("349124");

        // Starter money goes only to players with no started games, no tutorial and no earlier
        // grant. The key is set to a nonzero value right after, so the grant happens once per
        // saved profile.
        if(startedGames == 0 && tutorialPassed == 0 && hasInitialMoney == 0)
        {
            //if never played before, add a bunch of money
            ChangeBalance(888888);
            PlayerPrefs.SetInt("349124", 321);

            //save the bank balance
            SaveMoney();
            
            Debug.Log ("Got initial money");
        }
    }
    
    /// <summary>
    /// Saves the balance and reports the source and sink amounts as separate events. It then zeroes
    /// both, so each amount is reported only once.
    /// </summary>
    public void SaveMoney () 
    {
        Debug.Log ("<color=yellow>Saving Money</color>", gameObject);
        
        PlayerPrefs.SetInt (Parameters.bankBalance, totalBankBalance * Parameters.standardSaveMultiplier);
        
        if(currencySourceAmount > 0)
        {
            Events.Increment(Events.currencySource, currencySourceAmount);
            
            Analytics.CustomEvent("currency_economy", new Dictionary<string, object>
            {
                {"source", currencySourceAmount}
            });
        }

        if(currencySinkAmount > 0)
        {
            Events.Increment(Events.currencySink, currencySinkAmount);
            
            Analytics.CustomEvent("currency_economy", new Dictionary<string, object>
            {
                {"sink", currencySinkAmount}
            });
        }
        
        currencySourceAmount = 0;
        currencySinkAmount = 0;
    }

    public void SaveStats () 
    {
        Debug.Log ("<color=yellow>Saving Stats</color>");
        
        SaveMoney();
        
        PlayerPrefs.SetInt("ltCactus", initialCactus + destroyedCactus);
        PlayerPrefs.SetInt("ltBarrels", initialBarrels + explodedBarrels);
        PlayerPrefs.SetInt("ltBandits", initialBandits + killedBandits);
        PlayerPrefs.SetInt("ltBoxes", initialBoxes + destroyedBoxes);
        PlayerPrefs.SetInt("ltLevels", initialLevels + completedLevels);
        PlayerPrefs.SetInt("ltTraps", initialTraps + traps);
        PlayerPrefs.SetInt("ltWantedPosters", initialWantedPosters + wantedPosters);

        //LEVELS record
        if (completedLevels > bestLevel )
        {
            // Stored scaled by the save multiplier, to match the division in CheckStats.
            PlayerPrefs.SetInt (Parameters.bestLevel, completedLevels * Parameters.standardSaveMultiplier);
            bestLevel=completedLevels;
            newLevelRecord=true;
            Debug.Log ("<color=teal>NEW Best Level record!</color>", gameObject);
            
            // submittedScores is set at the end of every call, so only the first SaveStats call in
            // a match can submit the level score.
            if(!submittedScores)
            {
                Leaderboards.SubmitScore(Leaderboards.levels, completedLevels);
            }
        }

        //BANDITS KILLED record
        if (killedBandits > mostBanditsKilled)
        {
            PlayerPrefs.SetInt(Parameters.killedBandits, killedBandits * Parameters.standardSaveMultiplier);
            Debug.Log ("<color=teal>NEW Killed Bandits record!</color>", gameObject);
            Leaderboards.SubmitScore(Leaderboards.bandits, killedBandits);
        }
        
        submittedScores = true;
    }

    //function to show the stats as flavor texts
    public void ShowStats () 
    {
        //get selected char translated name
        string charNameText = LanguageDictionary.GetTranslation (Parameters.names [character.chosenChar]);
        charName.text = charNameText;
            
        //mugshot
        mugshot.sprite = characterMugshots [character.chosenChar];
        
        //best level title
        if (bestLevel > 0)
        {
            // newLevelRecord is set only by SaveStats, which must run before this for the record
            // line to appear.
            if (newLevelRecord)
            {
                bestLevelTitle.text = LanguageDictionary.GetTranslation ("BUT BROKE A RECORD!");
                bestLevelText.text = string.Empty;
            }
            else
            {
                bestLevelTitle.text = LanguageDictionary.GetTranslation ("BUT HAD BEEN TO");
                bestLevelText.text = "<color=#468fd1>"+LanguageDictionary.GetTranslation ("Level") +" "+bestLevel+"</color>";
            }
        }
            
        else
        {
            bestLevelTitle.text = string.Empty;
            bestLevelText.text = string.Empty;
        }
        
        //actual level title
        if (completedLevels > 0)
        {
            if(Game.manager.gaveUp)
            {
                levelTitle.text = LanguageDictionary.GetTranslation ("GAVE UP ON");
            }
            else
            {
                levelTitle.text = LanguageDictionary.GetTranslation ("DIED ON");
            }
            
            actualLevelText.text = "<color=#468fd1>"+LanguageDictionary.GetTranslation ("Level") +" "+completedLevels+"</color>";
        }
            
        else
        {
            // With no completed levels, the lives left decide the title. Zero or less reads as
            // killed, anything higher as gave up.
            if (character.lifeCount <= 0)
            {
                levelTitle.text = LanguageDictionary.GetTranslation ("JUST ARRIVED AND GOT KILLED!");
            }
            else
            {
                levelTitle.text = LanguageDictionary.GetTranslation ("JUST ARRIVED AND GAVE UP!");
            }
            
            actualLevelText.text = string.Empty;
        }

        //translated text parts
        string killedText = LanguageDictionary.GetTranslation ("killed");
        string banditsText = LanguageDictionary.GetTranslation ("bandits");
        string innocentsText = LanguageDictionary.GetTranslation ("innocents");
        string andText = LanguageDictionary.GetTranslation ("and");
        string rewardText = LanguageDictionary.GetTranslation ("as reward");
        string theText = LanguageDictionary.GetTranslation ("the");
        string wasText = LanguageDictionary.GetTranslation ("was");
        string aText = LanguageDictionary.GetTranslation ("a");
        string anText = LanguageDictionary.GetTranslation ("an");
        string heroText = LanguageDictionary.GetTranslation ("a hero");
        string monsterText = LanguageDictionary.GetTranslation ("a monster");
        string incompetentText = LanguageDictionary.GetTranslation ("an incompetent");
        string cowardText = LanguageDictionary.GetTranslation ("a coward");
        string goodManText = LanguageDictionary.GetTranslation ("a good man");
        string goodWomanText = LanguageDictionary.GetTranslation ("a good woman");
        string gotText = LanguageDictionary.GetTranslation("got");

        //check if the character is female
        if (!Parameters.isMale [character.chosenChar])
        {
            heroText = LanguageDictionary.GetTranslation ("a heroine");
            theText = LanguageDictionary.GetTranslation ("the2");
        }
        
        //check if the killed count is zero
        if (killedBandits==0)
        {
            // For example, 0 gives "no bandits", 1 gives "a bandit" and 7 gives "7 bandits".
            banditsText = LanguageDictionary.GetTranslation ("no bandits");
        }
        
        //check if the killed count is singular
        else if (killedBandits==1)
        {
            banditsText = aText +" "+ LanguageDictionary.GetTranslation ("bandit");
        }
        
        //final plural
        else
        {
            banditsText = killedBandits +" "+ LanguageDictionary.GetTranslation ("bandits");
        }
        
        //check if the killed count is zero
        if (killedInnocents==0)
        {
            innocentsText = LanguageDictionary.GetTranslation ("no innocents");
        }
        
        //check if the killed count is singular
        else if (killedInnocents==1)
        {
            innocentsText = anText +" "+ LanguageDictionary.GetTranslation ("innocent");
        }
        
        //final plural
        else
        {
            innocentsText = killedInnocents +" "+ LanguageDictionary.GetTranslation ("innocents");
        }

        //add different post bode notes if the char is a female
        string noteText = string.Empty;

        // Order decides the note, and an equal nonzero count is checked first. More innocents than
        // bandits reads as monster before coward. For example: 5/5 gives incompetent, 0/2 monster,
        // 0/0 coward, 12/3 hero, 4/1 good man or woman.
        if (killedBandits == killedInnocents && killedBandits>0)
        {
            noteText = incompetentText;
        }
        else if (killedInnocents > killedBandits)
        {
            noteText = monsterText;
        }
        else if (killedBandits<=0)
        {
            noteText = cowardText;
        }
        else if (killedBandits > 10 && killedBandits > killedInnocents)
        {
            noteText = heroText;
        }
        else if (Parameters.isMale [character.chosenChar])
        {
            noteText = goodManText;
        }
        else
        {
            noteText = goodWomanText;
        }
        
        //final short bio
        string bioText = theText+" "+charNameText+" "+killedText+" <color=#FF4C4CFF>"+banditsText+"</color>, <color=#FF4C4CFF>"+innocentsText+"</color> "+andText+" "+gotText+" <color=#93d161>$"+rewards+"</color>. "+theText+" "+charNameText+" "+wasText+" "+noteText+"!";

        statsNote.text = bioText;
        
    }

    /// <summary>
    /// The total is always rebuilt from the starting balance: start 500, then +200 and -50, gives
    /// 650. A call with 0 still refreshes the counter and plays the coin sound and animation.
    /// </summary>
    public void ChangeBalance (int value = 0)
    {
        if (value > 0)
        {
            rewards += value;
            currencySourceAmount+=System.Convert.ToUInt32(value);
        }
        else if (value < 0)
        {
            expenses += value * -1;
            // The value is negated before conversion, so the unsigned conversion gets a positive
            // number and does not throw.
            currencySinkAmount += System.Convert.ToUInt32(value * -1);
        }

        currentMatchBalance += value;
        
        totalBankBalance = initialBankBalance + currentMatchBalance;

        moneyCounter.text = "$"+totalBankBalance.ToString();
        Audio.manager.Play ("coins");
        moneyBox.GetComponent<Animation>().Play();

    }
}
