/*
 * Runs a repeatable bank gift whose wait depends on a timestamp saved in PlayerPrefs under "lts"
 * and a level saved under "gl". Start shows the gift on first play or when Game.manager reports it
 * available. Otherwise Update counts down on a TextMesh and reveals the gift once the wait
 * expires. TakeGift pays out, stamps the time, raises the level, hides the gift and schedules an
 * Android notification for the next wait.
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;

public class Gift : MonoBehaviour
{
    private GameObject mesh;
    private Animator anim;

    private GameObject giftTrigger;
    private GameObject giftTimer;
    private TextMesh giftTimerText;
    private DateTime currentDate;
    private DateTime oldDate;

    private int giftLevel;
    /// <summary>
    /// These defaults stay in use until SetGiftInterval overrides them, so levels 0 and 1 keep
    /// them.
    /// </summary>
    private int giftHoursInterval = 6;
    private int giftMinutesInterval = 6;
    private DateTime nextGiftTime;
    private TimeSpan nextNotificationTime;

    private int prize = 100;

    private int giftNotificationId = 2;

    void Awake()
    {
        mesh = transform.GetChild(0).gameObject;
        anim = mesh.GetComponent<Animator>();

        giftTrigger = transform.GetChild(1).gameObject;

        giftTimer = transform.GetChild(2).gameObject;
        giftTimerText = giftTimer.GetComponent<TextMesh>();
    }

    // Start is called before the first frame update
    void Start()
    {
        SetGiftInterval();

        int hfg = PlayerPrefs.GetInt("hfg");
        if (hfg == 0)
        {
            ShowGiftTrigger();
            Debug.Log("First bank gift");
        }
        else
        {
            if (Game.manager.isGiftAvailable())
            {
                ShowGiftTrigger();
            }
            else
            {
                HideGiftTrigger();
            }
        }
    }

    /// <summary>
    /// Maps the stored level to its wait. Level 1 waits 6 minutes and level 2 waits 30 minutes,
    /// both read as minutes in Update; level 3 waits one hour, level 4 three hours, and level 0 or
    /// 5 and above six hours. Values are only overwritten, never reset, so they carry over when the
    /// level rises within one session.
    /// </summary>
    void SetGiftInterval()
    {
        giftLevel = PlayerPrefs.GetInt("gl");
        if (giftLevel == 2)
        {
            giftMinutesInterval = 30;
        }
        else if (giftLevel == 3)
        {
            giftHoursInterval = 1;
        }
        else if (giftLevel == 4)
        {
            giftHoursInterval = 3;
        }
        else if (giftLevel >= 5)
        {
            giftHoursInterval = 6;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (giftTimer.activeSelf)
        {
            DateTime now = DateTime.Now;
            // The timestamp is a DateTime.ToBinary value stored as a string and is reread every
            // frame while the timer is visible.
            long tempLastTime = Convert.ToInt64(PlayerPrefs.GetString("lts"));
            DateTime lastTimeStamp = DateTime.FromBinary(tempLastTime);

            if (giftLevel == 1)
            {
                nextGiftTime = lastTimeStamp.AddMinutes(giftMinutesInterval);
            }
            else if (giftLevel == 2)
            {
                nextGiftTime = lastTimeStamp.AddMinutes(giftMinutesInterval);
            }
            else
            {
                nextGiftTime = lastTimeStamp.AddHours(giftHoursInterval);
            }

            TimeSpan nextGiftIn = nextGiftTime - now;
            // Only the Hours, Minutes and Seconds components are shown, so a wait of 1 day 2 hours
            // reads 2:00:00, and 5 minutes 7 seconds left renders 0:05:07.
            giftTimerText.text = string.Format(
                "{0:D1}:{1:D2}:{2:D2}", 
                nextGiftIn.Hours, 
                nextGiftIn.Minutes, 
                nextGiftIn.Seconds);

            if (nextGiftIn <= TimeSpan.Zero)
            {
                Debug.Log(nextGiftIn + " and zero is " + TimeSpan.Zero);
                // Showing the trigger hides the timer, so this countdown stops running until the
                // next gift is taken.
                ShowGiftTrigger();
            }
        }
    }

    TimeSpan timePassed()
    {
        currentDate = DateTime.Now;
        long tempLastTime = Convert.ToInt64(PlayerPrefs.GetString("lts"));
        DateTime lastTimeStamp = DateTime.FromBinary(tempLastTime);

        return currentDate.Subtract(lastTimeStamp);
    }

    void ShowGiftTrigger()
    {
        anim.SetTrigger("full");
        Level.manager.gift = giftTrigger.transform;
        giftTrigger.SetActive(true);
        giftTimer.SetActive(false);
    }
    void HideGiftTrigger()
    {
        Level.manager.gift = null;
        SetGiftInterval();
        giftTrigger.SetActive(false);
        giftTimer.SetActive(true);
    }

    public void TakeGift()
    {
        // The first gift pays a fixed 500 when the bank holds 50 or less and 400 otherwise. Later
        // gifts pay a random 100 to 199, since the integer Random.Range excludes its upper bound.
        if (giftLevel == 0)
        {
            if (Stats.manager.totalBankBalance <= 50)
            {
                prize = 500;
            } else
            {
                prize = 400;
            }
        } else
        {
            prize = UnityEngine.Random.Range(100, 200);
        }
        

        MainUI.manager.giftRewardText.text = "+ $" + prize;
        MainUI.manager.giftReward.GetComponent<Animation>().Play();
        
        anim.SetTrigger("open");

        Stats.manager.ChangeBalance(prize);
        Stats.manager.SaveStats();
        Stats.manager.bankGiftTaken = true;

        // The new timestamp and incremented level are saved before HideGiftTrigger runs. It
        // rereads the level through SetGiftInterval, so the countdown and the notification use the
        // next level's wait.
        PlayerPrefs.SetString("lts", DateTime.Now.ToBinary().ToString());

        // Every value from 93 to 156 is nonzero, so Start stops treating later loads as the first
        // gift.
        int hfg = UnityEngine.Random.Range(93, 157);
        PlayerPrefs.SetInt("hfg", hfg);
        PlayerPrefs.SetInt("gl", giftLevel + 1);

        HideGiftTrigger();
        // A stored value of 0 enables notifications; any other value skips scheduling.
        if (PlayerPrefs.GetInt("Notifications") == 0)
        {
            SetNotification();
        } 
        else
        {
            Debug.Log("<color=yellow>Notifications are disabled</color>");
        }
    }

    void SetNotification()
    {
        bool isSoundAllowed = true;

        string title = LanguageDictionary.GetTranslation("You got money in the bank!");
        string message = LanguageDictionary.GetTranslation("Tap to open Westy West");
        string ticker = LanguageDictionary.GetTranslation("You got money!");
        Debug.Log("<color=yellow>Setting notification</color>");
        if (giftLevel == 1)
        {
            nextNotificationTime = TimeSpan.FromMinutes(giftMinutesInterval);
        }
        else if (giftLevel == 2)
        {
            nextNotificationTime = TimeSpan.FromMinutes(giftMinutesInterval);
        } else
        {
            nextNotificationTime = TimeSpan.FromHours(giftHoursInterval);

            // Waits longer than five hours that are scheduled from 20:00 onward fire without sound
            // or vibration.
            if (giftHoursInterval > 5)
            {
                int hour = DateTime.Now.Hour;
                if (hour > 19)
                {
                    isSoundAllowed = false;
                }
            }
        }

        // Create notification.
        var notification = new NotificationParams
        {
            Id = giftNotificationId,
            Delay = nextNotificationTime,
            Title = title,
            Message = message,
            Ticker = ticker,
            Sound = isSoundAllowed,
            Vibrate = isSoundAllowed,
            Vibration = new int[] { 100, 100, 100, 100, 100, 100 },
            Light = true,
            LightOnMs = 1000,
            LightOffMs = 1000,
            LightColor = Color.red,
            SmallIcon = NotificationIcon.Dollar,
            SmallIconColor = new Color(0, 0.5f, 0),
            LargeIcon = "app_icon",
            Mode = NotificationExecuteMode.ExactAndAllowWhileIdle
        };

        NotificationManager.SendCustom(notification);
    }
}
