/*
 * Toggles all game audio by setting the global listener volume to 0 or 1, swapping the button
 * sprite and label, and saving the choice under "audio", where 1 means off.
 */
using UnityEngine;
using UnityEngine.UI;

public class stSound : MonoBehaviour 
{
    public Image OnOffImage;
    public Sprite[]OnOffSprites = new Sprite [2];
    public Text audioText;
    
    void Start()
    {
        // Any stored value other than 1 starts with sound on, including the default of 0 for a key
        // never saved.
        if(PlayerPrefs.GetInt ("audio")==1)
        {
            SoundOFF();
        }
        else
        {
            SoundON();
        }
    }

    public void SoundSwitch()
    {
        // The switch reads the live volume, so only an exact 0 counts as off.
        if (AudioListener.volume==0)
        {
            SoundON ();
        }
        
        else
        {
            SoundOFF ();
        }
    }

    void SoundON()
    {
        AudioListener.volume = 1;
        OnOffImage.sprite=OnOffSprites[1];
        
        if (audioText!=null)
        {
            audioText.text=LanguageDictionary.stringList ["DISABLE\nAUDIO"];
        }
        
        Debug.Log ("Audio ON", gameObject);
        PlayerPrefs.SetInt ("audio", 0);
    }
    
    void SoundOFF()
    {
        AudioListener.volume = 0;
        OnOffImage.sprite=OnOffSprites[0];

        if (audioText!=null)
        {
            audioText.text=LanguageDictionary.stringList ["ENABLE\nAUDIO"];
        }
        
        Debug.Log ("Audio OFF", gameObject);
        PlayerPrefs.SetInt ("audio", 1);
    }
}
