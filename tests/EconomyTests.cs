/*
 * End-to-end tests of the game's money. Each starts the game through Play (Start or ToFirstFight)
 * with a set of saved keys, drives it with scripted commands such as clicks, waits, swipes and ad
 * or store switches, then checks balances, saved prefs, texts and log lines. Most begin from
 * Play.Veteran's keys; BankDue and With drop three of them so that a bank gift is due, and
 * TakeTheBankGift plays the run up to that gift. Saved balances are checked as the on-screen
 * figure times Parameters.standardSaveMultiplier.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class EconomyTests
{
    /// <summary>
    /// Play.Veteran without its hfg, gl and lts keys; the first test shows that such a save starts
    /// its run in the bank with a $500 gift.
    /// </summary>
    static (string, object)[] BankDue
    {
        get { return Play.Veteran.Where(p => p.Item1 != "hfg" && p.Item1 != "gl" && p.Item1 != "lts").ToArray(); }
    }

    /// <summary>
    /// Extra keys go after BankDue's, so the theory can put the three dropped keys back with chosen
    /// values.
    /// </summary>
    static (string, object)[] With(params (string, object)[] more) { return BankDue.Concat(more).ToArray(); }

    /// <summary>
    /// The swipes start 0.2 s in; the tests built on this expect the $500 gift to be paid by the
    /// time it returns.
    /// </summary>
    static void TakeTheBankGift(params (string, object)[] save)
    {
        Play.Start("gameplay", With(save));
        Play.Do("click MainUI.StartGame", "wait 0.2", "swipe up", "swipe up", "swipe up", "swipe up");
    }

    [Fact]
    public void TheFirstBankGiftPaysFiveHundredAndTheNextWaitsForItsTime()
    {
        TakeTheBankGift();
        Assert.Contains("Starting in the bank", Play.Log);
        Assert.Equal(500, Stats.manager.totalBankBalance);
        Assert.Equal("+ $500", MainUI.manager.giftRewardText.text);
        // The saved balance is scaled: $500 on screen is stored as 500 ×
        // Parameters.standardSaveMultiplier.
        Assert.Equal(500 * Parameters.standardSaveMultiplier, PlayerPrefs.GetInt(Parameters.bankBalance));
        Assert.Equal(1, PlayerPrefs.GetInt("gl"));
        Assert.InRange(PlayerPrefs.GetInt("hfg"), 93, 156);
        Assert.Contains(NotificationManager.scheduled, n => n.Id == 2 && n.Delay == TimeSpan.FromMinutes(6));
        Play.Do("wait 1");
        // Notification 2 was set for six minutes, so one waited second later the timer shows 6:00
        // − 0:01 = 0:05:59.
        Assert.Equal("0:05:59", Engine.FindAll<TextMesh>().Single(t => t.name == "timer").text);
        Play.Do("click MainUI.ForceGameover", "wait 3", "click MainUI.Restart", "wait 0.1");
        // After the restart the run opens at a station, as the gift is not yet due again.
        Assert.StartsWith("station", Level.manager.lastModule.name);
        Play.NoExceptions();
    }

    /// <summary>
    /// Each level is checked one minute either side of its interval: level 2 turns due between 29
    /// and 31 minutes, and level 3 between 59 and 61. This keeps the cases clear of the exact
    /// boundary.
    /// </summary>
    [Theory]
    [InlineData(2, 29, false)]
    [InlineData(2, 31, true)]
    [InlineData(3, 59, false)]
    [InlineData(3, 61, true)]
    public void TheGiftComesBackAfterTheIntervalOfItsLevel(int giftLevel, int minutesAgo, bool due)
    {
        // lts is set to minutesAgo minutes back, as DateTime.ToBinary text; due means the run
        // opens in the bank.
        Play.Start("gameplay", With(("hfg", 100), ("gl", giftLevel), ("lts", DateTime.Now.AddMinutes(-minutesAgo).ToBinary().ToString())));
        Assert.Equal(due, Level.manager.lastModule.name == "bank");
    }

    [Fact]
    public void BumpingTheGoldChestOffersAVideoThatPaysGold()
    {
        TakeTheBankGift();
        Play.Do("swipe up", "swipe up", "swipe right", "swipe right");
        Assert.Contains("Found a gold chest!", Play.Log);
        Assert.True(Ask.Active(Game.manager.panelChest));
        Play.Do("click btShowVideo.ShowVideo", "wait 1.2");
        Assert.Contains("Gold Chest video rewarded!", Play.Log);
        Assert.InRange(Stats.manager.totalBankBalance, 525, 549);
        Assert.True(Stats.manager.goldChestOpened);
        Play.NoExceptions();
    }

    [Fact]
    public void AWatchedVideoAtGameOverDoublesTheMatchsGoldAndASkippedOnePaysNothing()
    {
        TakeTheBankGift();
        // ads skip ends the video unwatched, so the balance stays at the 500 gift.
        Play.Do("click MainUI.ForceGameover", "wait 3", "ads skip", "click btDoubleGold.ShowVideo", "wait 3.5");
        Assert.Contains("Video incompleto", Play.Log);
        Assert.Equal(500, Stats.manager.totalBankBalance);
        // Watched to the end, the same button takes the balance from 500 to 1000.
        Play.Do("ads on", "ads watch", "click btDoubleGold.ShowVideo", "wait 3.5");
        Assert.Contains("Video reward: double gold", Play.Log);
        Assert.Equal(1000, Stats.manager.totalBankBalance);
        Assert.Equal(1000 * Parameters.standardSaveMultiplier, PlayerPrefs.GetInt(Parameters.bankBalance));
        Play.NoExceptions();
    }

    [Fact]
    public void ANewQuestsVideoDrawsAnotherSetOfQuests()
    {
        Play.Start("gameplay", Play.Veteran);
        // All three titles are read before the video, so the first new title is checked against
        // every old one.
        string[] before = Missions.manager.questTitle.Select(t => t.text).ToArray();
        Play.Do("click MainUI.StartGame", "click MainUI.ForceGameover", "wait 3", "click btNewQuests.ShowVideo", "wait 1.2");
        Assert.Contains("Video reward: new quests", Play.Log);
        Assert.DoesNotContain(Missions.manager.questTitle[0].text, before);
    }

    [Fact]
    public void CompletedQuestsPayAtGameOverAndAllThreeRaiseTheQuestLevel()
    {
        TakeTheBankGift(("hadQuests", 1), ("fQ", 5), ("sQ", 2), ("tQ", 9), ("fQc", 1), ("sQc", 1), ("ql", 1));
        Assert.Equal("Make 10 dollars", Missions.manager.questTitle[2].text);
        Play.Do("click MainUI.ForceGameover", "wait 4");
        Assert.Contains("Quest 3 completed! Make 10 dollars", Play.Log);
        Assert.Contains("ALL QUESTS COMPLETED!", Play.Log);
        // The balance ends at 510, 10 over the 500 gift; ql goes from the saved 1 to 2, and aQc
        // becomes 1.
        Assert.Equal(510, Stats.manager.totalBankBalance);
        Assert.Equal(2, PlayerPrefs.GetInt("ql"));
        Assert.Equal(1, PlayerPrefs.GetInt("aQc"));
        Play.NoExceptions();
    }

    [Fact]
    public void ClaimingAMilestoneInTheQuestsScreenPaysItsGold()
    {
        Play.Start("gameplay", Play.Veteran);
        // quests claim sets what the quests screen pays when it is opened; 70 is paid once, and
        // after quests none a second visit adds nothing.
        Play.Do("quests claim {\"gold\":70}", "click MainUI.ShowAllQuests", "wait 0.1");
        Assert.Equal(70, Stats.manager.totalBankBalance);
        Assert.Equal(70 * Parameters.standardSaveMultiplier, PlayerPrefs.GetInt(Parameters.bankBalance));
        Play.Do("quests none", "click MainUI.ShowAllQuests", "wait 0.1");
        Assert.Equal(70, Stats.manager.totalBankBalance);
    }

    [Fact]
    public void AStationSlotSellsForGoldUnlocksAndEquipsAndChargesOnlyWhenTheBalanceCovers()
    {
        // The run starts with 2000; the slot costs 1500 and leaves 500. That is too little for the
        // horse, so buying it later changes nothing.
        Play.Start("gameplay", Play.Veteran.Append((Parameters.bankBalance, 2000 * Parameters.standardSaveMultiplier)).ToArray());
        Play.Do("click MainUI.StartGame", "wait 0.2", "swipe up", "swipe right", "swipe right", "swipe up", "swipe up");
        Assert.True(Ask.Active(Game.manager.panelPurchase));
        Assert.Equal("1500", InGamePurchaser.manager.productCurrencyText.text);
        Play.Do("click InGamePurchaser.CurrencyPurchase");
        Assert.Contains("Weapon equiped", Play.Log);
        Assert.Equal(500 * Parameters.standardSaveMultiplier, PlayerPrefs.GetInt(Parameters.bankBalance));
        Assert.Equal(5, PlayerPrefs.GetInt("w10"));
        Assert.Equal(1, Character.controller.weaponType);
        Assert.False(Ask.Active(Game.manager.panelPurchase));
        Play.Do("swipe left", "swipe left", "swipe left", "swipe left");
        Assert.Equal("Horse", InGamePurchaser.manager.productTitle.text);
        Play.Do("click InGamePurchaser.CurrencyPurchase");
        Assert.Equal(500, Stats.manager.totalBankBalance);
        Assert.False(Character.controller.hasHorse);
        Assert.Equal(0, PlayerPrefs.GetInt("h0"));
        Play.NoExceptions();
    }

    [Fact]
    public void AnAchievementTheGameUnlocksReachesThePlatform()
    {
        // Social.achievements is static and outlives each test, so it is cleared here for the
        // asserts below to see only this run's reports.
        Social.achievements.Clear();
        Play.Start("gameplay", Play.Veteran.Append((Parameters.bankBalance, 1500 * Parameters.standardSaveMultiplier)).ToArray());
        Play.Do("click MainUI.StartGame", "wait 0.2", "swipe up", "swipe right", "swipe up", "swipe up", "swipe up", "swipe up", "swipe up", "swipe right");
        Assert.Equal("Sight", InGamePurchaser.manager.productTitle.text);
        Play.Do("click InGamePurchaser.CurrencyPurchase");
        Assert.Equal(100, Social.achievements["ACHIEVEMENT_ID_MCFARLAINE"]);
        Assert.Equal(100, Social.achievements["ACHIEVEMENT_ID_USE_THE_SIGHT"]);
        Assert.Equal(5, Character.controller.weaponRange);
    }

    [Fact]
    public void StorePurchasesAreRefusedUnlessPaidAndAPaidPackUnlocksItsWeapons()
    {
        Play.Start("gameplay", Play.Veteran);
        Play.Do("wait 1.1");
        Assert.Equal("$1.99", IAPmanager.CharacterPrice(4));
        Play.Do("click IAPmanager.Purchase weapon_pack02", "wait 0.1");
        Assert.Contains("OnPurchaseFailed", Play.Log);
        Assert.Equal(0, PlayerPrefs.GetInt("w24"));
        int purchased = 0;
        // The handler counts raises of productPurchased and is removed before the asserts, since
        // the static event would otherwise keep it for later tests.
        GameEvents.PurchaseEvents count = () => purchased++;
        GameEvents.productPurchased += count;
        AppStore.Approve("weapon_pack02");
        Play.Do("click IAPmanager.Purchase weapon_pack02", "wait 0.1");
        GameEvents.productPurchased -= count;
        Assert.Equal(1, purchased);
        Assert.Contains("Weapon Pack purchased: weapon_pack02", Play.Log);
        Assert.Equal(new[] { 5, 5, 5, 5, 5, 5 }, Enumerable.Range(0, 6).Select(i => PlayerPrefs.GetInt("w2" + i)));
        Assert.Equal(2, PlayerPrefs.GetInt("cw"));
        Play.Do("click IAPmanager.Purchase weapon_pack02", "wait 0.1");
        // Buying again fails once more; Split on the phrase yields one piece more than its count,
        // so 3 pieces mean two failures.
        Assert.Equal(2, Play.Log.Split("OnPurchaseFailed").Length - 1);
        Play.Do("click MainUI.RestorePurchases");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Play.Log);
        Play.NoExceptions();
    }

    [Fact]
    public void KillingTheWantedManPaysTheBountyAndMarksHisPosterDead()
    {
        Play.ToFirstFight(("cw", 1), ("cu", 3));
        Assert.Contains("New Wanted poster!", Play.Log);
        Civilian wanted = null;
        // Up to 12 rounds of hunting, getting up and walking on, stopping as soon as a non-null
        // civilian is flagged wanted; the assignment in the condition keeps him in wanted.
        for (int i = 0; i < 12 && (wanted = Level.manager.civilians.FirstOrDefault(c => c != null && c.wanted)) == null; i++)
        {
            Play.Hunt();
            Play.GetUpOnce();
            Play.WalkToNextLevel();
        }
        Assert.NotNull(wanted);
        int balance = Stats.manager.totalBankBalance;
        Play.Hunt(t => t == wanted.transform);
        Play.Do("wait 2.1");
        Assert.Equal("Dead", Wanted.manager.wantedBounty.text);
        Assert.True(Wanted.manager.scrape.enabled);
        Assert.Equal(1, Stats.manager.wantedPosters);
        // The bounty follows bountyNumber 0, 1 or 2 as 25, 40 or 60; with 1, the balance taken
        // before the hunt rises by 40.
        Assert.Equal(balance + new[] { 25, 40, 60 }[Wanted.manager.bountyNumber], Stats.manager.totalBankBalance);
        Assert.Equal(0, PlayerPrefs.GetInt("wanted"));
        Play.NoExceptions();
    }
}
