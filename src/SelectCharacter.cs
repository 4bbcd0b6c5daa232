/*
 * Runs a three-page character-selection screen whose static selectedCharacter holds the current
 * pick, with -1 meaning the random choice. Awake and Start restore the saved pick from
 * PlayerPrefs, or fall back to random, and show check marks on owned characters. Keys A and D, or
 * a long horizontal swipe in the upper screen, call ChangePage. ChangePage slides this panel to a
 * page and picks its first entry through SelectThis or RandomChar. SelectThis shows the model and
 * name, then either the start button or the prices, while RandomModel cycles through models until
 * a real pick clears isRandom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Paged character-selection screen manager.
/// </summary>
public class SelectCharacter : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so other scripts reach the most recently awakened selection screen through
    /// it.
    /// </summary>
    public static SelectCharacter manager; //Cria referência para o outro script

    [Header("UI elements")]
    public Transform randomButton;
    public Text pageNumber;
    public Transform selectionBox;
    public Transform characterModels;
    public GameObject startButton;
    public GameObject purchaseButtons;
    public Text characterPrice;
    public Text characterGoldPrice;

    public GameObject outfitPanel;

    [Header("Character Information")]
    public Text characterName;

    [Header("Attributes")]
    public Text weaponPower;
    public Text weaponRange;
    public Text lifeCount;
    public static int selectedCharacter;
    /// <summary>
    /// Index of the model now visible under characterModels, hidden before the next one is shown.
    /// </summary>
    int lastSelectedCharacter;
    public List<GameObject> characterChecks;

    float swipeDistance;
    public Vector2 startPos;
    public Vector2 direction;
    public bool directionChosen;
    int currentPage;
    public GameObject btNext;
    public GameObject btBack;

    void Awake()
    {
        manager = this; //Refereência para script

        // Child 0 is the random slot, so starting at 1 makes list entry k belong to child k+1, the
        // same offset SelectThis uses.
        for (int k = 1; k < transform.childCount; k++)
        {
            characterChecks.Add(transform.GetChild(k).GetChild(0).gameObject);
        }

        // GetInt returns 0 for a missing key, so on a first run Start selects character 0.
        if (PlayerPrefs.GetInt("chosenChar") == Parameters.devNumber[0] || PlayerPrefs.GetInt("chosenChar") == Parameters.devNumber[1])
        {
            //Não permite escolher o personagem dos desenvolvedores como aleatório na próxima vez
            PlayerPrefs.SetInt("chosenChar", -1);
        }
    }

    void Start()
    {
        pageNumber.text = LanguageDictionary.GetTranslation("Page") + " " + 1;
        // A swipe must travel 20% of the screen height sideways, e.g. 216 pixels on a
        // 1080-pixel-high screen.
        swipeDistance = Screen.height * 20f / 100f;
        selectedCharacter = PlayerPrefs.GetInt("chosenChar");

        if (selectedCharacter >= 0)
        {
            SelectThis(selectedCharacter);
        }
        else
        {
            RandomChar();
        }

        transform.GetChild(0).GetChild(0).gameObject.SetActive(true);

        // characterChecks[k] and charLockName[k] both belong to character k, on child k+1.
        for (int k = 0; k < characterChecks.Count; k++)
        {
            if (PlayerPrefs.GetInt(Parameters.charLockName[k]) == 1)
            {
                characterChecks[k].SetActive(true);
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            ChangePage(true);
        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            ChangePage(false);
        }

        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);

            // Only touches above height/1.8 update the swipe; on a 1080-pixel screen that is y
            // greater than 600.
            if (Input.GetTouch(0).position.y > Screen.height / 1.8f)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:

                        startPos = touch.position;
                        directionChosen = false;

                        break;

                    case TouchPhase.Moved:

                        direction = touch.position - startPos;

                        break;

                    case TouchPhase.Stationary: break;

                    case TouchPhase.Ended:

                        directionChosen = true;
                        break;
                }
            }

            // A finished swipe turns the page once; a later touch below the swipe area must not
            // turn it again.
            if (directionChosen && Mathf.Abs(direction.x) > swipeDistance)
            {
                directionChosen = false;
                // A positive x means the finger moved right, which goes back a page.
                if (direction.x > 0)
                {
                    ChangePage(false);
                }
                else if (direction.x < 0)
                {
                    ChangePage(true);
                }
            }
        }
    }

    /// <summary>
    /// Blocks page turns for 0.2 s after each ChangePage call so one key press or swipe turns only
    /// one page.
    /// </summary>
    bool canChangePage = true;

    /// <summary>
    /// Change the page if is possible. If the right parameter is false, change to the previows page.
    /// </summary>
    public void ChangePage(bool right = false)
    {
        if (canChangePage)
        {
            Audio.manager.Play("pageTurn");

            if (right)
            {
                // Pages sit at x 0, -951 and -1902; moving right from page 1 lands at -951 and
                // selects character 12, the first on page 2.
                if (currentPage == 0)
                {
                    btBack.SetActive(true);
                    btNext.SetActive(true);

                    pageNumber.text = LanguageDictionary.GetTranslation("Page") + " " + 2;
                    transform.localPosition = new Vector3(-951, -68, 0); //PC

                    SelectThis(12);

                    currentPage = 1;
                }
                else if (currentPage == 1)
                {
                    btBack.SetActive(true);
                    btNext.SetActive(false);

                    pageNumber.text = LanguageDictionary.GetTranslation("Page") + " " + 3;
                    transform.localPosition = new Vector3(-1902, -68, 0); //PC

                    SelectThis(24);

                    currentPage = 2;
                }
            }
            else
            {
                // Returning to page 1 selects random instead of a character, since the random slot
                // heads that page.
                if (currentPage == 1)
                {
                    btBack.SetActive(false);
                    btNext.SetActive(true);

                    pageNumber.text = LanguageDictionary.GetTranslation("Page") + " " + 1;
                    transform.localPosition = new Vector3(0, -68, 0); //PC

                    RandomChar();

                    currentPage = 0;
                }
                else if (currentPage == 2)
                {
                    btBack.SetActive(true);
                    btNext.SetActive(true);

                    pageNumber.text = LanguageDictionary.GetTranslation("Page") + " " + 2;
                    transform.localPosition = new Vector3(-951, -68, 0); //PC

                    SelectThis(12);

                    currentPage = 1;
                }
            }
        }

        // Set even when the call was blocked; ReEnableChange lifts it 0.2 s after this call.
        canChangePage = false;
        Invoke("ReEnableChange", 0.2f);
    }

    void ReEnableChange()
    {
        canChangePage = true;
    }

    /// <summary>
    /// Selects the random character. (Handles designated character number -1)
    /// </summary>
    public void RandomChar()
    {
        selectedCharacter = -1;

        outfitPanel.SetActive(false);

        if (randomButton != null)
        {
            selectionBox.position = randomButton.position + new Vector3(0, 0.42f, 0);

        }
        characterName.text = LanguageDictionary.GetTranslation("Random");
        Debug.Log("Random character");

        startButton.SetActive(true);
        purchaseButtons.SetActive(false);

        // The guard keeps only one RandomModel loop running; SelectThis clears isRandom, which
        // ends the loop.
        if (!isRandom)
        {
            isRandom = true;
            StopCoroutine("RandomModel");
            StartCoroutine("RandomModel");
        }
    }

    bool isRandom;
    bool alreadyChoseRandom;

    IEnumerator RandomModel()
    {
        alreadyChoseRandom=true;
        characterModels.GetChild(lastSelectedCharacter).gameObject.SetActive(false);

        // The cycle covers the first names.Length - 3 models; e.g. with 30 names it wraps from 26
        // back to 0.
        int charQuantity = Parameters.names.Length - 3;

        int randomNumber = Random.Range(0, 10);

        while (randomNumber < charQuantity && isRandom)
        {
            characterModels.GetChild(randomNumber).gameObject.SetActive(false);
            randomNumber++;

            if (randomNumber >= charQuantity)
            {
                randomNumber = 0;
            }
            // Shows one model every 0.1 s and records it so the next step or SelectThis can hide
            // it.
            characterModels.GetChild(randomNumber).gameObject.SetActive(true);
            lastSelectedCharacter = randomNumber;

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Chooses the character designated beyond the paramete, updating the character information.
    /// </summary>
    public void SelectThis(int characterNumber)
    {
        isRandom = false;
        string charLockName = Parameters.charLockName[characterNumber];
        int charUnlocked = PlayerPrefs.GetInt(charLockName);
        selectedCharacter = characterNumber;
        // The previous model is hidden first; when characterNumber equals lastSelectedCharacter,
        // the same model is hidden and then shown again.
        characterModels.GetChild(lastSelectedCharacter).gameObject.SetActive(false);
        characterModels.GetChild(selectedCharacter).gameObject.SetActive(true);
        lastSelectedCharacter = selectedCharacter;
        // +1 skips child 0, the random slot, so character 12 sits on child 13.
        selectionBox.position = transform.GetChild(characterNumber + 1).position + new Vector3(0, 0.42f, 0);
        characterName.text = LanguageDictionary.GetTranslation(Parameters.names[characterNumber]);
        Debug.Log("Selected character: " + (characterNumber + 1) + " " + Parameters.names[characterNumber]);

        // 0 means locked, which includes a missing key; the purchase buttons then show a
        // real-money price and a gold price.
        if (charUnlocked == 0)
        {
            startButton.SetActive(false);
            purchaseButtons.SetActive(true);
            string realData = IAPmanager.CharacterPrice(characterNumber);
            int goldData = Parameters.characterPrices[selectedCharacter];
            string productId = IAPmanager.characters[characterNumber];
            // A promo replaces both prices and puts IAPmanager.promo in front of the product id,
            // so the purchase uses the promo product.
            if (IAPmanager.isCharacterPromo(selectedCharacter))
            {
                goldData = Parameters.promoPrice;
                realData = IAPmanager.PromoCharacterPrice(characterNumber);
                productId = IAPmanager.promo + IAPmanager.characters[characterNumber];
            }
            characterGoldPrice.text = goldData.ToString();
            // Stores the product id of the locked character shown now, so a purchase buys the
            // character on screen.
            IAPmanager.characterToPurchase = productId;
            characterPrice.text = realData;
        }
        else
        {
            startButton.SetActive(true);
            purchaseButtons.SetActive(false);
        }

        // SelectThis always sets a character index here, so this branch shows the panel;
        // RandomChar hides it on its own.
        if (selectedCharacter != -1)
        {
            outfitPanel.SetActive(true);
        }
        else
        {
            outfitPanel.SetActive(false);
        }

    }

    void Attack()
    {
        // Plays the attack animation on the first child of the selected model, so
        // selectedCharacter must not be -1 here.
        characterModels.GetChild(selectedCharacter).GetChild(0).GetComponent<Animator>().SetTrigger("attack");
        Audio.manager.Play("pistol01");
    }
}
