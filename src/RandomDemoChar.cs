using UnityEngine;

/// <summary>
/// Holds the demo characters a station can show at random. When the one shown is already owned,
/// NewRandomChar puts another, picked at random from demoChars, in its place and counts the
/// attempt.
/// </summary>
public class RandomDemoChar : MonoBehaviour
{
    public int attempts;
    public Transform[] demoChars;

    public void NewRandomChar()
    {
        attempts++;
        Instantiate(demoChars[Random.Range(0, demoChars.Length)], transform);
    }
}
