using System.Collections.Generic;
using UnityEngine;

public class Trap : MonoBehaviour
{
    private Animator anim;
    public bool bearTrap;
    public bool snake;

    private void Awake()
    {
        if (bearTrap)
        {
            // Only bear traps get an Animator, taken from the first child. Close uses anim without
            // a null check, so it expects a bear trap.
            anim = transform.GetChild(0).GetComponent<Animator>();
        }
    }

    // Use this for initialization
    void Start()
    {
        PutTrap();
    }

    public void PutTrap()
    {
        // For a snake, the second child is the registered trap, so the object needs at least two
        // children despite the childCount > 0 check.
        if (snake && transform.childCount > 0)
        {
            Level.manager.trapList.Add(transform.GetChild(1)); //A cobra é inimago dele logo não funcionava
            if (GetComponent<TileStatus>() != null)
            {
                // Re-running SetTile adds or removes this tile's position from freeTiles according
                // to blockedTile.
                GetComponent<TileStatus>().SetTile(); //Liberar a casa em que a cobra estava
            }
        }
        else
        {
            Level.manager.trapList.Add(transform);
        }
    }
    
    public void DisableTrap()
    {
        Level.manager.trapList.Remove(transform);
    }

    /// <summary>
    /// Define o idle esquivo do inimigo
    /// </summary>
    public void Idle()
    {
        if (anim != null)
        {
            anim.SetTrigger("idle");
        }
    }

    /// <summary>
    /// Trap is activated by a character
    /// </summary>
    public void Close()
    {
        anim.SetTrigger("close");
        Audio.manager.Play("bearTrap");
        Audio.manager.Play("stab");
        // A closed trap is taken out of trapList so it cannot trigger again.
        Level.manager.trapList.Remove(transform);
            }
}
