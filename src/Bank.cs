/*
 * Holds the player's balance, read from PlayerPrefs divided by a save multiplier and shown as "$"
 * text on the first child. SpendMoney subtracts from both the shown value and the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bank : MonoBehaviour
{

    public static Bank manager;
    int bankBalance;

    Text moneyCounter;

    void Awake()
    {
        manager = this;

        moneyCounter = transform.GetChild(0).GetComponent<Text>();
    }
    void Start()
    {
        bankBalance = PlayerPrefs.GetInt(Parameters.bankBalance) / Parameters.standardSaveMultiplier;

        moneyCounter.text = "$" + bankBalance;
    }

    public void SpendMoney(int value = 0)
    {
        bankBalance -= value;

        moneyCounter.text = "$" + bankBalance;

        #region Desconta o dinheiro do usuário
        // The stored value is read again rather than taken from bankBalance. With multiplier m, a
        // stored 100·m and a value of 30 give 70·m.
        int balance = PlayerPrefs.GetInt(Parameters.bankBalance) / Parameters.standardSaveMultiplier;
        int newBalance = balance - value;
        PlayerPrefs.SetInt(Parameters.bankBalance, newBalance * Parameters.standardSaveMultiplier);
        #endregion

        // The spent amount is converted to unsigned, so the value must not be negative.
        Events.Increment("CgkIvvXpy9MQEAIQRA", System.Convert.ToUInt32(value));

        #region Animação e som
        GetComponent<Animation>().Play();
        GetComponent<AudioSource>().Play();
        #endregion
    }
}
