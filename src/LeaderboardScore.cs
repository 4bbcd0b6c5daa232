/*
 * Declares an empty MonoBehaviour component that defines no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// As a MonoBehaviour, it attaches to GameObjects.
/// </summary>
public class LeaderboardScore : MonoBehaviour
{
}
