/*
 * Rolls a new wanted poster each time it starts. A name, crime, bounty tier and clothing are
 * picked at random, written to PlayerPrefs, read back and used to fill the poster's texts and
 * images. Index rules tie the arrays together. The first eight first names are fixed characters
 * with no surname and the crime at their own index. Later names get a random surname and a crime
 * from index 6 on. WantedKilled, run as a coroutine, waits, calls Game.manager.Pause(false),
 * scrapes the poster, pays the bounty and clears the saved wanted flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class Wanted : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. If several Wanted objects exist, the last one to wake is kept.
    /// </summary>
    public static Wanted manager;
    [Header("Elementos do Cartaz")]
    public Text wantedName;
    public Text wantedDescription;
    public Text wantedBounty;
    public Image hat;
    public Image head;
    public Image body;
    public Image scrape;

    [Header("Informações")]
    public int bountyNumber;
    public int hatNumber;
    public int bodyNumber;
    public int hasHat;
    private int firstNameNumber;
    private int lastNameNumber;
    private int randomCrime;

    /// <summary>
    /// COLOQUE UM SPRITE COMO ZERO, POIS PODE FICAR NULO
    /// </summary>
    [Header("Materiais e Cores de Roupa")]
    public Sprite beard;
    public Sprite suspenders;
    /// <summary>
    /// Indexes 0 to 7 are the fixed characters and use the crime at the same index. Indexes 8 to 30
    /// are generic names that also get a surname.
    /// </summary>
    private string[] firstNames = new string[] {"Amos Whitlock", "Cyrus Pendleton", "Silas Bramford", "Percy Holloway", "Doc Quill", "Reuben Castellow", "Morgan Tullis", "Lester Vane",
                                            "James", "John", "Rob", "Mike", "Willy", "David", "Rick", "Charles", "Tom",  "Johnny",  "Bruce",
                                            "Steve", "Jack", "Sid", "Dr.", "Rod", "Fred", "Bob", "Ned", "Brad", "Larry", "Donald", "George" };

    /// <summary>
    /// Index 0 holds the empty string, so lastNameNumber 0 means no surname.
    /// </summary>
    private string[] lastNames = new string[] { string.Empty, "Smith", "Johnson", "Williams", "Jones", "Brown", "Davis", "Miller", "Wilson", "Moore", "Taylor", "Jackson",
                                            "White", "Harris", "Thompson", "Garcia", "Clark", "Walker", "Lee", "Young", "King" };

    /// <summary>
    /// Caso adicionar! Lembrar de tambem adicionar no metodo SetPoster o
    /// caso para pessoas sem sobrenome sortearem um dos outros crimes!
    /// </summary>
    private string[] crimes = new string[] {"Has been spending too much time in the wild", "This womanizer is stealing our wives", "Bodybuilding is making him a dangerous man",
                                        "This man encourages people to run to the woods", "Dropped his sister's birthday cake", "He's trying to make hobo shoes a new fashion trend in the west",
                                        "Threw a whiskey glass at the piano player!", "This man is about to leave the country", "We can't trust a man with this last name",
                                        "Gang leader and bank robber", "Robbed a bank and a barber shop", "Killed 5813498763572 innocent men", "Stole 5 horses and 3 cigarette packs",
                                        "Cheated on Cards", "Serial Chicken Killer", "Dresses offensive clothes", "Dug gold nuggets with bullets", "Always get late to the church",
                                        "Spat on the street", "Wakes up too early and annoys his neighbors", "This man is too good for this world", "Posts too much crap on the newsfeed",
                                        "Was randomly chosen to be killed", "Smells like horse shit", "Didn't pay the rent last month", "He knows too much and is too talkative",
                                        "Says people will get rewarded for shooting cactuses", "Purposely stepped on a kitten", "Gives whiskey to horses", "Teaches bad words to native americans",
                                        "We suspect he's an alien", "He left the toilet lid up!", "Wants to waste money building a wall on our border", "No time for questions, just kill this man, fast!"}; 

    /// <summary>
    /// Indexed by bountyNumber: 0 gives 25, 1 gives 40 and 2 gives 60.
    /// </summary>
    private int[] bounties = new int[] { 25, 40, 60};

    /// <summary>
    /// Cores de Cabelo
    /// </summary>
    public Color hatBlack = new Color32(80, 80, 80, 255);
    public Color hatRed = new Color32(175, 95, 120, 255);
    public Color hatBrown = new Color32(180, 100, 45, 255);
    public Color hatKhaki = new Color32(200, 170, 120, 255);
    public Color hatGray = new Color32(185, 185, 185, 255);
    public Color hatDarkBrown = new Color32(140, 112, 12, 255);

    public Color bodyBeige = new Color32(250, 190, 110, 255);
    public Color bodyBlue = new Color32(160, 180, 220, 255);
    public Color bodyKhaki = new Color32(255, 225, 150, 255);
    public Color bodyRed = new Color32(255, 130, 130, 255);
    public Color bodyBrown = new Color32(150, 100, 80, 255);
    public Color bodyWhite = Color.white;

    private void Awake()
    {
        manager = this;
    }

    // Use this for initialization
    void Start()
    {
        SetPoster();

    }

    void SetPoster()
    {
        // These array orders fix what the saved numbers mean. For example, bodyNumber 1 is blue, 2
        // is khaki and 5 is white.
        Color[] hatColor = new Color[] { hatBlack, hatRed, hatBrown, hatKhaki, hatGray, hatDarkBrown };
        Color[] bodyColor = new Color[] { bodyBeige, bodyBlue, bodyKhaki, bodyRed, bodyBrown, bodyWhite };

        firstNameNumber = Random.Range(0, firstNames.Length);
        // GetInt returns 0 when the key is missing, so on a first run index 0 is rerolled as well.
        int previousFirstName = PlayerPrefs.GetInt("wtdFn");
        while (firstNameNumber == previousFirstName) //Make it always a different firstName
        {
            firstNameNumber = Random.Range(0, firstNames.Length);
        }
        lastNameNumber = 0; //Personagens comuns tem somente o primeiro nome.
        // A fixed character takes the crime at its own index, e.g. firstNameNumber 3 shows
        // crimes[3].
        randomCrime = firstNameNumber;
        if (firstNameNumber > 7)
        {
            //Caso seja uma pessoa normal, sem a randomização
            lastNameNumber = UnityEngine.Random.Range(1, lastNames.Length);
            // Both upper bounds are exclusive. Surnames run from 1 to 20 and crimes from 6 to 33,
            // so generic names never get the first six crimes.
            randomCrime = Random.Range(6, crimes.Length);
        }

        //Bounty
        int bountyValue = Random.Range(0, 10);
        if (bountyValue < 5) //50%
        {
            bountyNumber = 0;
        }
        else if (bountyValue > 5) //40%
        {
            bountyNumber = 1;
        }
        else if (bountyValue == 5) //10%
        {
            bountyNumber = 2;
        }

        //Personalization
        bodyNumber = Random.Range(0, bodyColor.Length);
        hatNumber = UnityEngine.Random.Range(0, hatColor.Length);
        // 0 or 1. A value of 1 hides the hat image further down.
        hasHat = Random.Range(0, 2);

        // The stored first name is what the next poster's reroll compares against. The "wanted"
        // key is set to 1 here and reset to 0 by WantedKilled.
        PlayerPrefs.SetInt("wtdFn", firstNameNumber);
        PlayerPrefs.SetInt("wtdLn", lastNameNumber);
        PlayerPrefs.SetInt("wtdCrm", randomCrime);
        PlayerPrefs.SetInt("wtdBty", bountyNumber);
        PlayerPrefs.SetInt("wtdBdy", bodyNumber);
        PlayerPrefs.SetInt("wtdHat", hatNumber);
        PlayerPrefs.SetInt("wtdHHat", hasHat);
        PlayerPrefs.SetInt("wanted", 1);

        Debug.Log("New Wanted poster!");
        //Aqui ficam adquiridas as informações!

        firstNameNumber = PlayerPrefs.GetInt("wtdFn");
        lastNameNumber = PlayerPrefs.GetInt("wtdLn");
        randomCrime = PlayerPrefs.GetInt("wtdCrm");
        bountyNumber = PlayerPrefs.GetInt("wtdBty");
        bodyNumber = PlayerPrefs.GetInt("wtdBdy");
        hatNumber = PlayerPrefs.GetInt("wtdHat");
        hasHat = PlayerPrefs.GetInt("wtdHHat");


        Debug.Log("<color=white>Loading Wanted poster!</color>");
        string aux = " "; //Espaço entre nome e sobrenome, uns personagens não têm sobrenome.
        // Without a surname, no space is added, so the name is the first name alone. With
        // lastNameNumber 1 it reads first name, space, surname.
        if (lastNameNumber == 0)
        {
            aux = string.Empty;
        }

        wantedName.text = firstNames[firstNameNumber] + aux + lastNames[lastNameNumber];
        wantedDescription.text = LanguageDictionary.GetTranslation(crimes[randomCrime]);
        // For example, bountyNumber 1 shows "$40".
        wantedBounty.text = "$" + bounties[bountyNumber].ToString();

        if (hasHat == 1)
        {
            // The hat is hidden, but its color is still set below.
            hat.enabled = false;
        }
        hat.color = hatColor[hatNumber];

        // Body 5 swaps to the suspenders sprite, and bodies 1 and 2 put the beard sprite on the
        // head. Other values keep the sprites already on the images.
        if (bodyNumber == 5)
        {
            body.sprite = suspenders;
        }

        if (bodyNumber == 1 || bodyNumber == 2)
        {
            head.sprite = beard;
        }

        // The color is applied after any sprite swap, so it tints the new sprite too.
        body.color = bodyColor[bodyNumber];
    }

    public IEnumerator WantedKilled()
    {
        yield return new WaitForSeconds(1f);
        Game.manager.Pause(false);
        yield return new WaitForSeconds(1f);
        ScrapeAndReward();
        // ScrapeAndReward set this to 1 just before. It is cleared again here, together with the
        // saved flag.
        Level.manager.wanted = 0;
        PlayerPrefs.SetInt("wanted", 0);

        Events.Increment(Events.wantedPosters, 1); //Consequences
        Achievements.Unlock("ACHIEVEMENT_ID_CATCH_THIEF");
        MainUI.manager.pauseIcon.sprite = MainUI.manager.pauseIcons[1];
    }

    private void ScrapeAndReward()
    {
        Level.manager.wanted = 1;
        this.scrape.enabled = true;
        Stats.manager.wantedPosters = 1;
        // Pays the tier's bounty, e.g. 60 when bountyNumber is 2.
        Stats.manager.ChangeBalance(bounties[bountyNumber]);

        Audio.manager.Play("paperRip");
        wantedBounty.text = LanguageDictionary.GetTranslation("Dead");
        //Envia ao Analytics que um procurado foi morto.
        if (firstNameNumber <= 7) //Primeiros 8 são padrões, depois começam os randomizados
        {
            // Only the eight fixed characters are reported to Analytics, with their first-name
            // entry as the event's name value.
            string characterName = firstNames[firstNameNumber];
            string eventName = "wanted_killed";
            Dictionary<string, object> eventValues = new Dictionary<string, object>
            {
                {"name", characterName}
            };
            Analytics.CustomEvent(eventName, eventValues);
        }
    }
}
