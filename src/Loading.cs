/*
 * Boot-scene label that sets the system language, starts ads and Google Play Games, then cycles a
 * translated "Loading" text with dots every 0.4 s. After 7.5 s it opens "gameplay" if a match was
 * ever started, else "firstChar".
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	Text loadingText;
	string loadingTranslation;
	
	string dots;
	int dotCount;

	void Awake () {
		loadingText = GetComponent<Text> ();
	}

	void Start () {
		LanguageDictionary.SetLanguage (Application.systemLanguage);
		loadingTranslation = LanguageDictionary.GetTranslation ("Loading");

		AdManager.Start ();
		AdManager.LoadRewardVideo ();
        GooglePlayGames.PlayGamesPlatform.Activate();

        loadingText.text = loadingTranslation + dots;
		
		Invoke("LoadMainMenu", 7.5f);
		InvokeRepeating("LoadingDots", 0.5f, 0.4f);
	}

	void LoadingDots(){

		if(dotCount == 0){
			dots = ".";
		}else if (dotCount == 1) {
			dots = "..";
		} else if (dotCount == 2) {
			dots = "...";
		}

		loadingText.text = loadingTranslation + dots;
		dotCount++;

		// dotCount runs 0, 1, 2 and wraps, so the text shows one, two, then three dots, then one
		// again.
		if (dotCount >= 3) {
			dotCount = 0;
		}
	}

	void LoadMainMenu () {
		int gamesStarted = PlayerPrefs.GetInt("started_games");

		if (gamesStarted > 0) {
			UnityEngine.SceneManagement.SceneManager.LoadScene ("gameplay");
		} else {
			UnityEngine.SceneManagement.SceneManager.LoadScene ("firstChar");
		}
	}	
}
