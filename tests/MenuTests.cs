/*
 * Covers what surrounds a match: character pages, prices and purchases with gold or through the
 * store, the weapons shop, a deal tried in a match, saved settings, sign-in, reminders, language,
 * and the money and reset buttons. Most tests start from a veteran save through the Play helper
 * and check prefs, on-screen texts and scene changes. The exit test runs the host as its own
 * process, and the language tests set LANG and put it back.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Appends extra entries after the veteran's; Play.Start writes them in order, so an extra
    /// entry with a veteran key such as chosenChar overrides it.
    /// </summary>
    static (string, object)[] Veteran(params (string, object)[] more) { return Play.Veteran.Concat(more).ToArray(); }

    /// <summary>
    /// Gold is saved multiplied by standardSaveMultiplier: Balance(1500) stores 1500 × that factor,
    /// which the money label shows as $1500.
    /// </summary>
    static (string, object) Balance(int gold) { return (Parameters.bankBalance, gold * Parameters.standardSaveMultiplier); }

    /// <summary>
    /// Single fails unless exactly one Text object carries that name.
    /// </summary>
    static string Text(string name) { return Engine.FindAll<Text>().Single(t => t.name == name).text; }

    [Fact]
    public void TheChosenCharacterAndOutfitPlayTheNextMatch()
    {
        Play.Start("characters", Veteran(("char03", 1)));
        // D turns to page 2 and selects index 13, A brings back the random pick; SelectThis takes
        // a 0-based index, so index 2 is the owned char03, saved as chosenChar 2.
        Play.Do("key D");
        Assert.Equal("Page 2", SelectCharacter.manager.pageNumber.text);
        Assert.Contains("Selected character: 13 Rayen", Play.Log);
        Play.Do("wait 0.3", "key A");
        Assert.Contains("Random character", Play.Log);
        Play.Do("click SelectCharacter.SelectThis 2", "click Outfit.SecondOutfit");
        Assert.Equal("Katie", SelectCharacter.manager.characterName.text);
        Assert.True(Ask.Active(SelectCharacter.manager.startButton));
        Outfit outfit = Engine.FindAll<Outfit>()[0];
        // The model's mesh must share the very texture object from the outfit's alternativeTexture
        // list, not an equal copy.
        Assert.Same(outfit.alternativeTexture[2], SelectCharacter.manager.characterModels.GetChild(2).GetChild(0).GetChild(0).GetComponent<Renderer>().sharedMaterial.mainTexture);
        Play.Do("click SetCharacter.SetCurrent", "click BackScene.BackTo", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("chosenChar"));
        Assert.Equal(2, Character.controller.chosenChar);
        Assert.Contains("Character: Katie", Play.Log);
        Play.NoExceptions();
    }

    [Fact]
    public void ASwipeTurnsOnePageAndATouchBelowTurnsNone()
    {
        Play.Start("characters", Veteran());
        Play.Do("swipe left");
        Assert.Equal("Page 2", SelectCharacter.manager.pageNumber.text);
        // A finger on the start button, held for a second.
        Engine.SetTouch(new Vector2(540, 300), TouchPhase.Began);
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Step(Commands.FrameTime);
            Engine.SetTouch(new Vector2(540, 300), TouchPhase.Stationary);
        }
        Engine.SetTouch(new Vector2(540, 300), TouchPhase.Ended);
        // A touch that never moves is no swipe, so the page stays 2.
        Play.Do("wait 0.1");
        Assert.Equal("Page 2", SelectCharacter.manager.pageNumber.text);
    }

    [Fact]
    public void ALockedCharacterShowsItsPricesInsteadOfTheStartButton()
    {
        Play.Start("characters", Veteran());
        // Index 4 is char05: locked, it hides the start button and offers 2250 gold or the store
        // product char05; a u4 value of 5 turns it into the promo at 500.
        Play.Do("click SelectCharacter.SelectThis 4");
        Assert.False(Ask.Active(SelectCharacter.manager.startButton));
        Assert.True(Ask.Active(SelectCharacter.manager.purchaseButtons));
        Assert.Equal("2250", SelectCharacter.manager.characterGoldPrice.text);
        Assert.Equal("char05", IAPmanager.characterToPurchase);
        PlayerPrefs.SetInt("u4", 5);
        Play.Do("click SelectCharacter.SelectThis 4");
        Assert.Equal("500", SelectCharacter.manager.characterGoldPrice.text);
        Assert.Equal("promo_char05", IAPmanager.characterToPurchase);
        // w20 comes with character 1, so it makes character 1 the promo, not character 2.
        PlayerPrefs.SetInt("w20", 5);
        Play.Do("click SelectCharacter.SelectThis 1");
        Assert.Equal("promo_char02", IAPmanager.characterToPurchase);
        Play.Do("click SelectCharacter.SelectThis 2");
        Assert.Equal("char03", IAPmanager.characterToPurchase);
    }

    [Fact]
    public void BuyingACharacterWithGoldUnlocksItAndTheWalletGoesDown()
    {
        Play.Start("characters", Veteran(Balance(1500), ("char01", 1)));
        Assert.True(Ask.Active(SelectCharacter.manager.characterChecks[0]));
        // Index 4 costs 2250, more than the 1500 saved, so nothing changes; index 3, char04, is
        // bought, giving w21 as well and leaving 1500 − 1000 = 500.
        Play.Do("click SelectCharacter.SelectThis 4", "click PurchaseChar.Purchase");
        Assert.Equal(0, PlayerPrefs.GetInt("char05"));
        Assert.Equal("$1500", Text("money"));
        Play.Do("click SelectCharacter.SelectThis 3", "click PurchaseChar.Purchase");
        Assert.Equal(1, PlayerPrefs.GetInt("char04"));
        Assert.Equal(5, PlayerPrefs.GetInt("w21"));
        Assert.Equal(500 * Parameters.standardSaveMultiplier, PlayerPrefs.GetInt(Parameters.bankBalance));
        Assert.Equal("$500", Text("money"));
        Assert.True(Ask.Active(SelectCharacter.manager.startButton));
        Assert.True(Ask.Active(SelectCharacter.manager.characterChecks[3]));
        Play.NoExceptions();
    }

    [Fact]
    public void TheWeaponsShopSellsAtThePriceAndEquipsWhatIsOwned()
    {
        // 1499 gold is one short of the 1500 price, so the first purchase fails; with exactly 1500
        // saved it succeeds, leaves 0, and the upgrade adds 1 to the range of 3.
        Play.Start("weapons", Veteran(Balance(1499)));
        Play.Do("click WeaponsMenu.ChangePage 1", "click WeaponsMenu.ChooseWeaponModel 0");
        Assert.Equal("1500", Text("weaponCurrencyPriceField"));
        Assert.Equal("3", Text("rangeMeter"));
        Play.Do("click WeaponsMenu.PurchaseWeaponCurrency");
        Assert.Equal(0, PlayerPrefs.GetInt("w10"));
        PlayerPrefs.SetInt(Parameters.bankBalance, 1500 * Parameters.standardSaveMultiplier);
        Play.Do("click WeaponsMenu.PurchaseWeaponCurrency", "click WeaponsMenu.ChooseUpgrade 2");
        Assert.Equal(5, PlayerPrefs.GetInt("w10"));
        Assert.Equal(0, PlayerPrefs.GetInt(Parameters.bankBalance));
        Assert.Equal("3+1", Text("rangeMeter"));
        Play.Do("click WeaponsMenu.Equip", "wait 0.1");
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
        // Equip sends the player into gameplay with weapon type 1 while cu stays 0.
        Assert.Equal(1, Character.controller.weaponType);
        Assert.Equal(0, PlayerPrefs.GetInt("cu"));
        Play.Do("click MainUI.LoadScene weapons", "click WeaponsMenu.Bundles");
        Assert.Equal("bundles", SceneManager.GetActiveScene().name);
        Play.NoExceptions();
    }

    [Fact]
    public void ADealTriedInAMatchIsGivenBackAtGameOverAndOfferedAgain()
    {
        Play.Start("deals", Veteran());
        string offer = Text("itemNameField");
        Assert.Equal("Try this!", Text("dealTextField"));
        Play.Do("click Deals.EquipProduct", "wait 0.1");
        Assert.True(Deals.isTesting);
        Play.Do("click MainUI.StartGame", "click MainUI.ForceGameover", "wait 3");
        // Giving up ends the trial: the saved weapon entries cw and cwm are back to the veteran's
        // 0, and Restart reopens the deals scene with the same item.
        Assert.Contains("Test mode finished", Play.Log);
        Assert.Equal(0, PlayerPrefs.GetInt("cw"));
        Assert.Equal(0, PlayerPrefs.GetInt("cwm"));
        Play.Do("click MainUI.Restart", "wait 0.1");
        Assert.Equal("deals", SceneManager.GetActiveScene().name);
        Assert.Equal(offer, Text("itemNameField"));
        Assert.Equal("Great deal!", Text("dealTextField"));
        Play.NoExceptions();
    }

    [Fact]
    public void ABundleIsRefusedUntilPaidAndThenUnlocksItsCharacters()
    {
        Play.Start("bundles", Veteran());
        // The store refuses char_pack01 until AppStore.Approve marks it paid; the paid pack
        // unlocks char05, char09 and char13, chooses index 8 (char09) and saves the pack as 5.
        Play.Do("wait 0.1", "click IAPmanager.Purchase char_pack01", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("char09"));
        AppStore.Approve("char_pack01");
        Play.Do("click IAPmanager.Purchase char_pack01", "wait 0.1");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "char05", "char09", "char13" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(8, PlayerPrefs.GetInt("chosenChar"));
        Assert.Equal(5, PlayerPrefs.GetInt("char_pack01"));
        Play.Do("key Escape");
        Assert.Equal("weapons", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsSwitchAndAreSavedWithTheirCheckMarks()
    {
        Play.Start("gameplay", Veteran());
        // All five switches save 1 and mute the listener; the check mark, child 1 of each button,
        // is hidden for audio, blood and notifications but shown for the shadows and controls
        // buttons.
        Play.Do("click MainUI.SwitchSettings", "click MainUI.SwitchAudio", "click MainUI.SwitchBlood", "click MainUI.SwitchQuality", "click MainUI.SwitchNotifications", "click MainUI.SwitchControls");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { "audio", "Blood", "QualitySettings", "Notifications", "controls" }.Select(PlayerPrefs.GetInt));
        MainUI ui = MainUI.manager;
        Assert.Equal(new[] { false, false, true, false, true }, new[] { ui.btAudio, ui.btBlood, ui.btShadows, ui.btNotifications, ui.btControls }.Select(b => b.GetChild(1).gameObject.activeSelf));
        Play.Do("key Escape", "click MainUI.StartGame");
        Assert.True(Ask.Active(ui.attackButton));
        Play.Do("click MainUI.Restart", "wait 0.1");
        Assert.False(Game.manager.isBloodEnable);
        Assert.False(MainUI.manager.btAudio.GetChild(1).gameObject.activeSelf);
        // The characters screen's sound switch turns audio back on and saves 0, so a saved 1 for
        // audio means muted.
        Play.Do("click MainUI.LoadScene characters", "click stSound.SoundSwitch");
        Assert.Contains("Audio ON", Play.Log);
        Assert.Equal(0, PlayerPrefs.GetInt("audio"));
        Play.NoExceptions();
    }

    [Fact]
    public void ThePlayerSignsInByHimselfAndTheServiceButtonsShowWhatWasReported()
    {
        // Scores reported by earlier tests are cleared so only this test's reports count.
        Social.scores.Clear();
        Play.Start("gameplay", Veteran());
        Assert.True(Ask.Active(MainUI.manager.btAuthenticate));
        // Sign-in happens with no press within 0.3 seconds; then the sign-in button hides and the
        // service buttons show.
        Play.Do("wait 0.3");
        Assert.Contains("Player authenticated", Play.Log);
        Assert.False(Ask.Active(MainUI.manager.btAuthenticate));
        Assert.True(Ask.Active(MainUI.manager.serviceButtons));
        Play.Do("click MainUI.StartGame", "click MainUI.ForceGameover", "click MainUI.ShowLeaderboards", "click MainUI.ShowAchievements");
        Assert.Contains("[Sign-in] leaderboards shown: 0", Play.Log);
        Assert.Contains("[Sign-in] achievements shown", Play.Log);
    }

    [Fact]
    public void TheWeeklyReminderIsSetOnceAndNoneWhenNotificationsAreOff()
    {
        Play.Start("gameplay", Veteran());
        // Starting a veteran schedules weekly reminder id 1 and saves MissionNotifications as 1;
        // reloading through GoToMenu 1 schedules nothing more.
        Assert.Contains(NotificationManager.scheduled, n => n.Id == 1 && n.Title == "New weekly mission!");
        Assert.Equal(1, PlayerPrefs.GetInt("MissionNotifications"));
        NotificationManager.scheduled.Clear();
        Play.Do("click MainUI.GoToMenu 1", "wait 0.1");
        Assert.Empty(NotificationManager.scheduled);
        // Notifications 1 means switched off, as the settings test shows, and hfg, the entry that
        // keeps a veteran's bank gift from falling due, is dropped; four swipes into the match
        // then log the disabled message with nothing scheduled.
        Play.Start("gameplay", Veteran(("Notifications", 1)).Where(p => p.Item1 != "hfg").ToArray());
        Play.Do("click MainUI.StartGame", "wait 0.2", "swipe up", "swipe up", "swipe up", "swipe up");
        Assert.Contains("Notifications are disabled", Play.Log);
        Assert.Empty(NotificationManager.scheduled);
    }

    [Fact]
    public void BackOpensAndClosesTheExitWindowAndLeavesTheShops()
    {
        Play.Start("gameplay", Veteran());
        // Back on the gameplay menu opens the exit window; in the weapons shop it returns to
        // gameplay.
        Play.Do("key Escape");
        Assert.True(Ask.Active(MainUI.manager.panelExit));
        Play.Do("click MainUI.HideExitWindow");
        Assert.False(Ask.Active(MainUI.manager.panelExit));
        Play.Do("click MainUI.LoadScene weapons", "key Escape");
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheExitButtonEndsTheProgram()
    {
        string prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".json");
        // A prefs file marking a returning player past the tutorial is written for a separate host
        // process, since quitting ends the whole program.
        System.IO.File.WriteAllText(prefs, "{\"ints\":{\"started_games\":1,\"tutorial\":1}}");
        var start = new System.Diagnostics.ProcessStartInfo("dotnet", typeof(Commands).Assembly.Location + " --prefs " + prefs)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using var host = System.Diagnostics.Process.Start(start);
        host.StandardInput.WriteLine("click MainUI.QuitApplication");
        host.StandardInput.WriteLine("state");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        Assert.True(host.WaitForExit(30000));
        Assert.Contains("Closing application...", output);
        // The program exits on the quit command, so the following state command is never echoed
        // after its prompt.
        Assert.DoesNotContain("> state", output);
    }

    [Theory]
    [InlineData("pt_BR.UTF-8", "Carregando")]
    [InlineData("es_ES.UTF-8", "Cargando")]
    [InlineData("fr_FR.UTF-8", "Loading")]
    public void TheGameSpeaksThePhonesLanguageOrEnglish(string lang, string loading)
    {
        // LANG is read at the loading screen and restored in finally so other tests keep their
        // language; French, having no translation, falls back to English.
        string before = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", lang);
        try
        {
            Play.Start("loading");
            Assert.Equal(loading, Engine.FindAll<Text>()[0].text);
        }
        finally { Environment.SetEnvironmentVariable("LANG", before); }
    }

    [Fact]
    public void AKeyWithNoTranslationShowsAsItIs()
    {
        Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
        // LANG is cleared right after loading, yet translations stay Spanish because the
        // dictionary was filled at that start; a key missing from it comes back unchanged.
        try { Play.Start("loading"); }
        finally { Environment.SetEnvironmentVariable("LANG", null); }
        Assert.Equal("Yeeha!", LanguageDictionary.GetTranslation("Yeeha!"));
        Assert.Equal("Cargando", LanguageDictionary.GetTranslation("Loading"));
    }

    [Fact]
    public void MoneyAddsFiftyToTheSaveAndResetWipesItAndStartsOver()
    {
        Play.Start("gameplay", Veteran(Balance(100)));
        // Money adds 50 gold, so 100 becomes 150, saved scaled; Reset wipes the save and restarts
        // on the first character screen.
        Play.Do("click MainUI.Money");
        Assert.Equal(150 * Parameters.standardSaveMultiplier, PlayerPrefs.GetInt(Parameters.bankBalance));
        Play.Do("click MainUI.Reset");
        Assert.Contains("WIPED SAVE DATA!", Play.Log);
        Assert.Equal("firstChar", SceneManager.GetActiveScene().name);
        Assert.False(PlayerPrefs.HasKey(Parameters.bankBalance));
    }
}
