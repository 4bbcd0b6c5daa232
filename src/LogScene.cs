using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class LogScene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        //Monitora tipo de cena que foi aberta
        string sceneCategory = "scenes";
        Dictionary<string, object> openedScene = new Dictionary<string, object>();
        openedScene.Add("opened", SceneManager.GetActiveScene().name);
        // Sends one "scenes" event per scene load, with the active scene's name under the key
        // "opened".
        Analytics.CustomEvent(sceneCategory, openedScene);
    }
}
