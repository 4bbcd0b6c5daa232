using UnityEngine;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Next arrow takes the tutorial in witch the player can advance, so we have
    /// easy access to it to make the evaluation in CheckTutorialProgress
    /// </summary>
    public Transform nextArrow;

    public GameObject tutorialSteps;

    public static Tutorial controller;

    private void Awake()
    {
        controller = this;
    }

    private void OnEnable()
    {
        // Progress is checked only after the player moves; nextArrow must be the currently active
        // arrow.
        GameEvents.playerMoved += CheckTutorialProgress;
    }

    private void OnDisable()
    {
        GameEvents.playerMoved -= CheckTutorialProgress;
    }

    private void CheckTutorialProgress()
    {
        // Vector3 == compares approximately, so arrows must sit exactly on tile positions.
        if (nextArrow != null && nextArrow.position == Character.controller.currentPlayerTile)
        {
            nextArrow.GetComponent<TutorialArrow>().Passed();
        }
    }

    private void TutorialLevel(int level = 0)
    {
        switch (level)
        {
            case 0: //Nível zero - ir para o primeiro tile
                break;
            case 1: //Primeiro nível - acertar o target, e passar pela porta
                break;
            case 2://Segundo nível - entrar na privada
                break;
        }
    }
}
