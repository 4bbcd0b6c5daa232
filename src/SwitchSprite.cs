/*
 * Cycles an Image between two sprites every interval seconds. The first child can blink along with
 * it. This only starts when the stored bank balance divided by the save multiplier is at least
 * 500.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchSprite : MonoBehaviour
{
    public bool blinkChild;
    private Image imageToChange;
    public float interval = 1f;
    public Sprite[] sprites = new Sprite[2];

    private void Start()
    {
        if (PlayerPrefs.GetInt(Parameters.bankBalance) / Parameters.standardSaveMultiplier >= 500)
        {
            imageToChange = GetComponent<Image>();
            InvokeRepeating("Switch", interval, interval);
        }
    }

    private void Switch()
    {
        // Any sprite other than sprites[0], including the one the Image starts with, switches to
        // sprites[0] and shows the child again.
        if (imageToChange.sprite == sprites[0])
        {
            if (blinkChild)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
            imageToChange.sprite = sprites[1];
        }
        else
        {
            if (blinkChild)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }
            imageToChange.sprite = sprites[0];
        }
    }
}
