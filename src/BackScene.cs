/*
 * Loads the scene named in sceneName, "gameplay" by default, when Escape is released or BackTo is
 * called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackScene : MonoBehaviour
{
    public string sceneName = "gameplay";

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackTo();
        }
    }

    public void BackTo()
    {
        //Retorna à cena original
        SceneManager.LoadScene(sceneName);
    }
}
