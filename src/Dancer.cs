using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls the behavior of the civilian characters who are dancing in the saloon.
/// </summary>
public class Dancer : MonoBehaviour
{
    public Animator anim;
    bool wasDisabled;
    public float rotationSpeed = 10;
    Vector3 defaultRotation = new Vector3(0, 90, 0);
    public Vector3 otherRotation = new Vector3(0, 180, 0);
    public bool canDance = true;

    /// <summary>
    /// Creates listeners for the events defined into the GameEvents class.
    /// </summary>
    void OnEnable()
    {
        // OnEnable runs before Start on first activation, so only a re-enable starts the dance
        // again here.
        GameEvents.pianoStopped += StopDancing;
        if (canDance && wasDisabled)
        {
            Start();
        }
    }

    /// <summary>
    /// Removes listeners for the events defined into the GameEvents class, and the dancer from the
    /// level's list, which a re-enable joins again.
    /// </summary>
    void OnDisable()
    {
        GameEvents.pianoStopped -= StopDancing;
        Level.manager.dancers.Remove(this);
        wasDisabled = true;
    }

    /// <summary>
    /// Defines the dances that the character plays.
    /// </summary>
    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        Level.manager.dancers.Add(this);
        anim.SetTrigger("dance");
        StartCoroutine(Rotate());
    }

    /// <summary>
    /// Plots the direction that the character is facing.
    /// </summary>
    IEnumerator Rotate()
    {
        if (canDance)
        {
            // Each cycle turns to the default facing, holds 3 s, turns to otherRotation, holds 3
            // s, then restarts itself while canDance holds.
            while ((transform.rotation) != Quaternion.Euler(defaultRotation))
            {
                yield return 0;
                // RotateTowards starts from localRotation while the loop checks world rotation;
                // these match only when the parent has no rotation.
                transform.rotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(defaultRotation), rotationSpeed * 500 * Time.deltaTime);
            }
            yield return new WaitForSeconds(3f);
        }

        if (canDance)
        {
            while ((transform.rotation) != Quaternion.Euler(otherRotation))
            {
                yield return 0;
                transform.rotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(otherRotation), rotationSpeed * 500 * Time.deltaTime);
            }
            yield return new WaitForSeconds(3f);
        }
        if (canDance)
        {
            StartCoroutine(Rotate());
        }
    }

    public void StopDancing()
    {
        anim.SetTrigger("idle");
        // canDance ends the loop at its next check and stops OnEnable from restarting the dance.
        canDance = false;
    }
}
