/*
 * Replaces a label's text with its translation once, on start. It reads from a TextMesh or a UI
 * Text. A level-gate TextMesh translates the level's title instead of its own text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateText : MonoBehaviour
{
    public bool isLevelGate;
    public bool isTextMesh;
    private TextMesh textMesh;
    private Text textComponent;
    private string text;

    void Start()
    {
        if (isTextMesh)
        {
            textMesh = GetComponent<TextMesh>();
            string originalText;
            if (isLevelGate)
            {
                originalText = Level.manager.levelTitle;
            }
            else
            {
                originalText = textMesh.text;
            }
            textMesh.text = LanguageDictionary.GetTranslation(originalText);
        }
        else
        {
            textComponent = GetComponent<Text>();
            textComponent.text = LanguageDictionary.GetTranslation(textComponent.text);
        }
    }
}
