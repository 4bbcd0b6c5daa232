/*
 * Static event hub: each event pairs with a raise method, so one script can call, say,
 * GameEvents.ClearLevel() and every handler subscribed to levelCleared runs without either script
 * holding a reference to the other. Because the events are static, a handler stays attached across
 * scene loads until it is removed with -=.
 */
using UnityEngine;
using UnityEngine.Analytics;


public static class GameEvents {

    /// <summary>
    /// The three delegate types share one signature, with no arguments and no return value, and
    /// only group the events by topic; handlers receive no data.
    /// </summary>
    public delegate void LevelEvents();
    public delegate void PlayerEvents();
    public delegate void PurchaseEvents();

    public static event LevelEvents gameStarted;
    public static void GameStart() {
        // The null check turns raising an event that has no subscribers into a no-op instead of a
        // NullReferenceException; every raise method below repeats this pattern.
        if (gameStarted != null) gameStarted();
    }

    public static event PlayerEvents playerAttacked;
    public static void PlayerAttack() {
        if (playerAttacked != null) playerAttacked();
    }

    public static event PlayerEvents playerMoved;
    public static void PlayerMove() {
        if (playerMoved != null) playerMoved();
    }

    public static event LevelEvents pianoStopped;
    public static void StopPiano() {
        if (pianoStopped != null) pianoStopped();
    }

    public static event LevelEvents shootingStarted;
    public static void StartShooting() {
        if (shootingStarted != null) shootingStarted();
    }

    public static event LevelEvents newLevel;

    public static event LevelEvents levelCleared;
    public static void ClearLevel() {
        if (levelCleared != null) levelCleared();
    }

    public static event PurchaseEvents productPurchased;
    public static void ProductPurchased() {
        if (productPurchased != null) productPurchased();
    }


    public static event PurchaseEvents weaponPurchased; 
    public static void WeaponPurchased() {
        if (weaponPurchased != null) weaponPurchased();
    }

    public static event PurchaseEvents upgradePurchased;
    public static void UpgradePurchased() {
        if (upgradePurchased != null) upgradePurchased();
    }

    public static event PurchaseEvents characterPurchased;
    public static void CharacterPurchased() {
        if (characterPurchased != null) characterPurchased();
    }

    public static event PurchaseEvents bundlePurchased;
    public static void BundlePurchased() {
        if (bundlePurchased != null) bundlePurchased();
    }

}
