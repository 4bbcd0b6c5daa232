/*
 * Plays matches end to end through the Play helper. Each test starts a scene from a save laid out
 * in memory, drives it with typed clicks, swipes, taps, keys and waits, and then checks scene
 * names, manager state, saved prefs and the captured log. Play.Start seeds the random source with
 * 7 and restores the game's statics each time, which keeps asserted counts such as the first
 * fight's two enemies the same from run to run. Many tests end with Play.NoExceptions, which fails
 * with the whole log if the engine counted an exception since the start.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    [Fact]
    public void LoadingScreenCyclesItsDotsThenOpensTheFirstCharacterScreen()
    {
        Play.Start("loading");
        Text text = Engine.FindAll<Text>()[0];
        List<string> shown = new List<string>();
        // 7.4 × 60 is 444, so the loop steps frames 1 to 443; a text is appended only the first
        // time it is seen, so the list keeps the order in which the dot states first appeared.
        for (int frame = 1; frame < 7.4f * 60; frame++)
        {
            Engine.Step(Commands.FrameTime);
            if (!shown.Contains(text.text)) shown.Add(text.text);
        }
        Assert.Equal(new[] { "Loading", "Loading.", "Loading..", "Loading..." }, shown);
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        Play.Do("wait 0.2");
        Assert.Equal("firstChar", SceneManager.GetActiveScene().name);
        Play.NoExceptions();
    }

    [Fact]
    public void AReturningPlayerLoadsStraightIntoTheMatch()
    {
        // Only started_games is saved, with no tutorial entry, and that alone sends the loading
        // screen past the character screen into gameplay.
        Play.Start("loading", ("started_games", 3));
        Play.Do("wait 0.1");
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartingAMatchShowsTheHudCountsTheMatchAndResumesPlay()
    {
        Play.Start("gameplay", Play.Veteran);
        Play.Do("click MainUI.StartGame");
        // The veteran save holds started_games 1: the start logs match number 1 while the saved
        // count becomes 2, and play is paused at first and running 0.1 seconds later.
        Assert.Contains("GAME STARTED! (match number 1)", Play.Log);
        Assert.True(MainUI.manager.panelHUD.activeSelf);
        Assert.False(MainUI.manager.panelMenu.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("started_games"));
        Assert.True(Game.manager.isPaused);
        Play.Do("wait 0.1");
        Assert.False(Game.manager.isPaused);
        Play.NoExceptions();
    }

    [Fact]
    public void ShootingTheEnemiesDeadOpensTheGatesToTheNextLevel()
    {
        Play.Start("gameplay", Play.Veteran);
        Play.Do("click MainUI.StartGame", "wait 0.2");
        // WalkToNextLevel swipes toward the last tile's column until a new module appears, then
        // waits 2.5 seconds, which leaves the hero on level 1.
        Play.WalkToNextLevel();
        Assert.Contains("LEVEL: 1", Play.Log);
        Assert.True(Level.manager.enemyCount > 0);
        // Hunt with no tag goes after Enemy targets until none is left, stopping after 60 moves or
        // when the hero has no lives.
        Play.Hunt();
        Assert.Equal(0, Level.manager.enemyCount);
        Assert.Contains("Player attacked enemy", Play.Log);
        Assert.True(Stats.manager.killedBandits > 0);
        Play.Do("wait 1");
        Assert.True(Level.manager.levelGate.GetChild(1).gameObject.activeSelf);
        Assert.False(Level.manager.levelGate.GetChild(2).gameObject.activeSelf);
        Play.WalkToNextLevel();
        Assert.Contains("LEVEL: 2", Play.Log);
        Assert.Equal(2, Stats.manager.completedLevels);
        Play.NoExceptions();
    }

    [Fact]
    public void ANewPlayerLearnsInTheTutorialAndLeavesItForTheFirstLevel()
    {
        Play.Start("gameplay");
        Assert.Contains("NEW TUTORIAL: tutorial0", Play.Log);
        // Three swipes up walk through the first tutorial step and bring up the gift window, which
        // Escape then closes; the weapon stays type 0.
        Play.Do("click MainUI.StartGame", "wait 0.2", "swipe up", "swipe up", "swipe up", "wait 1");
        Assert.True(MainUI.manager.windowTutorialGift.activeSelf);
        Play.Do("key Escape");
        Assert.Equal(0, Character.controller.weaponType);
        Play.WalkToNextLevel();
        Assert.Contains("NEW TUTORIAL: tutorial1", Play.Log);
        Play.Hunt("Target");
        Assert.True(MainUI.manager.windowTutorial02.activeSelf);
        Play.WalkToNextLevel();
        Play.Hunt();
        Play.WalkToNextLevel();
        Assert.Contains("NEW TUTORIAL: tutorial3", Play.Log);
        // The toilet's place is taken before it is shot, because afterwards the nearest civilian
        // must be sitting exactly there with onToilet set.
        Vector3 toilet = Ask.Nearest("Toilet").position;
        Play.Hunt("Toilet");
        Assert.True(MainUI.manager.windowTutorial01.activeSelf);
        Transform seated = Ask.Nearest("Civilian");
        Assert.Equal(toilet, seated.position);
        Assert.True(seated.GetComponent<Civilian>().onToilet);
        Play.WalkToNextLevel();
        Assert.Contains("LEVEL: 1", Play.Log);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
        Play.NoExceptions();
    }

    [Fact]
    public void PausingWithEnemiesAliveResumesAfterACountdown()
    {
        // ToFirstFight starts a veteran, presses start, waits 0.2 seconds and walks to level 1,
        // where enemies are alive.
        Play.ToFirstFight();
        Play.Do("key Escape");
        Assert.Contains("PAUSED", Play.Log);
        Assert.True(Ask.Active(Game.manager.panelPause));
        Assert.True(Ask.Active(MainUI.manager.panelWanted));
        Play.Do("click Game.PauseResume");
        Assert.Contains("RESUMED", Play.Log);
        Text countdown = Game.manager.countdown.GetComponent<Text>();
        // Countdown traced: 3 at once, 2 after one second, still paused at 2.5 seconds, and 0 with
        // play running at 3.1 seconds.
        Assert.Equal("3", countdown.text);
        Play.Do("wait 1");
        Assert.Equal("2", countdown.text);
        Play.Do("wait 1.5");
        Assert.True(Game.manager.isPaused);
        Play.Do("wait 0.6");
        Assert.Equal("0", countdown.text);
        Assert.False(Game.manager.isPaused);
        Assert.False(Ask.Active(Game.manager.panelPause));
        Play.NoExceptions();
    }

    [Fact]
    public void PausingWithNoEnemyLeftResumesAtOnce()
    {
        Play.Start("gameplay", Play.Veteran);
        // Pausing and resuming in the station, where no enemy is alive, skips the countdown and
        // play runs within 0.2 seconds.
        Play.Do("click MainUI.StartGame", "wait 0.2", "click Game.PauseResume", "click Game.PauseResume");
        Assert.False(Ask.Active(Game.manager.countdown));
        Play.Do("wait 0.2");
        Assert.False(Game.manager.isPaused);
    }

    [Fact]
    public void GivingUpEndsTheMatchAsAGiveUp()
    {
        // The save holds 2000 gold, scaled by standardSaveMultiplier the way the bank balance is
        // stored; the first click pauses, so the give-up is pressed from the pause panel.
        Play.ToFirstFight((Parameters.bankBalance, 2000 * Parameters.standardSaveMultiplier));
        Play.Do("click Game.PauseResume", "click MainUI.ForceGameover", "wait 3");
        Assert.Contains("GAME OVER!", Play.Log);
        Assert.True(Ask.Active(Game.manager.panelGameOver));
        Assert.Equal("GAVE UP ON", Stats.manager.levelTitle.text);
        Assert.Contains("Level 1", Stats.manager.actualLevelText.text);
        // The ended match stays paused: the enemies hold their fire and no revive is offered.
        Play.Do("wait 15");
        Assert.Equal(3, Character.controller.lifeCount);
        Assert.False(Ask.Active(Game.manager.secondChance));
        Play.Do("key Escape");
        Assert.Contains("Next scene: gameplay", Play.Log);
        Play.NoExceptions();
    }

    [Fact]
    public void AShotDownHeroWatchesAVideoAndGetsUpWithFullLivesAndAMomentOfGodMode()
    {
        Play.ToFirstFight();
        // StandUntilShotDown waits in half-second steps while enemies are alive, walking on when a
        // level is cleared, until the hero has no lives or 240 rounds pass.
        Play.StandUntilShotDown();
        Assert.Contains("Player took: ", Play.Log);
        Assert.Contains("Player died!", Play.Log);
        Assert.False(Character.controller.enabled);
        Play.Do("wait 1.2");
        Assert.True(Ask.Active(Game.manager.secondChance));
        Play.Do("click btBigReviveVideo.ShowVideo", "wait 0.1");
        Assert.Contains("Video reward: Second Chance", Play.Log);
        Assert.True(Ask.Active(MainUI.manager.secondChanceConfirmation));
        Play.Do("click MainUI.Continue");
        Assert.Contains("PLAYER USED A SECOND CHANCE!", Play.Log);
        Assert.Equal(3, Character.controller.lifeCount);
        Assert.True(Game.manager.godMode);
        Assert.True(Stats.manager.revivedWithVideo);
        Play.Do("wait 2.1");
        Assert.False(Game.manager.godMode);
        Play.NoExceptions();
    }

    [Fact]
    public void TheSecondChanceIsOfferedOncePerMatch()
    {
        Play.ToFirstFight();
        Play.StandUntilShotDown();
        // The same revive as the previous test, done once; a second death brings no offer 1.2
        // seconds on, and the match is over.
        Play.Do("wait 1.2", "click btBigReviveVideo.ShowVideo", "wait 0.1", "click MainUI.Continue", "wait 2.1");
        Play.StandUntilShotDown();
        Play.Do("wait 1.2");
        Assert.False(Ask.Active(Game.manager.secondChance));
        Assert.True(Game.manager.isOver);
    }

    [Fact]
    public void WithNoMoneyAndNoVideoDeathEndsTheMatchAtOnce()
    {
        Play.ToFirstFight();
        // With ads off and the veteran save holding no bank balance, there is neither a video nor
        // money to pay for a revive.
        Play.Do("ads off");
        Play.StandUntilShotDown();
        Play.Do("wait 1.2");
        Assert.False(Ask.Active(Game.manager.secondChance));
        Assert.True(Game.manager.isOver);
        Play.Do("wait 3", "key Escape", "wait 0.1");
        Assert.Contains("Next scene: gameplay", Play.Log);
        Assert.False(Game.manager.hasStarted);
    }

    [Fact]
    public void KilledBeforeTheFirstLevelTheResultsSayJustArrivedAndGotKilled()
    {
        Play.Start("gameplay", Play.Veteran);
        Play.Do("ads off", "click MainUI.StartGame", "wait 0.2");
        // What a bear trap does to a hero on foot.
        Character.controller.TakeDamage(4);
        Play.Do("wait 4");
        Assert.Equal(0, Stats.manager.completedLevels);
        Assert.Equal("JUST ARRIVED AND GOT KILLED!", Stats.manager.levelTitle.text);
        // Every life lost at once takes its own icon away.
        Assert.All(Character.controller.lifeIcon.Take(3), icon => Assert.Equal("lifeLoss", typeof(Animation).GetField("lastClip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(icon.GetComponent<Animation>())));
        Play.NoExceptions();
    }

    [Fact]
    public void DecliningTheOfferWithBackEndsTheMatchOnceAndBackOnTheResultsReplays()
    {
        Play.ToFirstFight();
        Play.StandUntilShotDown();
        Play.Do("wait 1.2");
        Assert.True(Ask.Active(Game.manager.secondChance));
        // Two quick Escapes: the first declines the offer, and the second must not end the match
        // again, so the log holds exactly one GAME OVER!.
        Play.Do("key Escape", "key Escape");
        Assert.Single(Regex.Matches(Play.Log, "GAME OVER!"));
        Play.Do("wait 3");
        Assert.True(Ask.Active(Game.manager.panelGameOver));
        Play.Do("key Escape");
        Assert.Contains("Next scene: gameplay", Play.Log);
    }

    [Fact]
    public void WhenTheOfferRunsOutTheResultsShowTheBioAndTheSavedStats()
    {
        Play.ToFirstFight();
        Play.Hunt();
        // Kills are counted before the hero moves on and stands still, so the lifetime total saved
        // at game over must equal this count, the veteran save having none before.
        int kills = Stats.manager.killedBandits;
        Play.WalkToNextLevel();
        Play.StandUntilShotDown();
        Play.Do("wait 7");
        Assert.Contains("Second Chance timer has reached the end", Play.Log);
        Assert.Contains("Showing Game Over", Play.Log);
        Assert.True(Ask.Active(Game.manager.panelGameOver));
        Assert.StartsWith("The Sheriff killed", Stats.manager.statsNote.text);
        Assert.Equal(kills, PlayerPrefs.GetInt("ltBandits"));
        // The best level is saved multiplied by standardSaveMultiplier, while the leaderboard gets
        // the plain count of completed levels.
        Assert.Equal(Stats.manager.completedLevels * Parameters.standardSaveMultiplier, PlayerPrefs.GetInt(Parameters.bestLevel));
        Assert.Equal(Stats.manager.completedLevels, Social.scores[Leaderboards.levels]);
        Play.NoExceptions();
    }

    [Fact]
    public void ReplayAfterAnEarlyMatchPlaysAgainAndTheMenuButtonGoesToTheFirstScene()
    {
        Play.Start("gameplay", Play.Veteran);
        Play.Do("click MainUI.StartGame", "click MainUI.ForceGameover", "wait 3");
        Assert.Equal("JUST ARRIVED AND GAVE UP!", Stats.manager.levelTitle.text);
        Play.Do("key Escape");
        Assert.Contains("Next scene: gameplay", Play.Log);
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
        Assert.False(Game.manager.hasStarted);
        Play.Do("click MainUI.GoToMenu 0");
        Assert.Contains("[Analytics] scenes {opened=loading}", Play.Log);
    }

    [Fact]
    public void ReplayAfterTwoStationsAsksForARatingFirst()
    {
        // The save marks checkpoint level 2, stored as 2 × checkpointSaveMultiplier; after one
        // more level, Restart from the results opens the gift scene instead of gameplay.
        Play.ToFirstFight((Parameters.checkpointLevel, 2 * Parameters.checkpointSaveMultiplier));
        Play.Hunt();
        Play.WalkToNextLevel();
        Play.Do("click MainUI.ForceGameover", "wait 3", "click MainUI.Restart", "wait 0.1");
        Assert.Equal("gift", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AShotStopsAtTheFirstTargetWithinRange()
    {
        Play.Start("gameplay");
        Play.Do("click MainUI.StartGame", "wait 0.2", "swipe up", "swipe up", "swipe up", "wait 1", "key Escape");
        Play.WalkToNextLevel();
        Play.Do("swipe up", "tap", "wait 0.5");
        Assert.Equal(2, Level.manager.enemyCount);
        // One swipe up and a tap leave both targets; four more swipes up and a tap take one, and
        // the one left stands nine rows past the first tile.
        Play.Do("swipe up", "swipe up", "swipe up", "swipe up", "tap", "wait 0.5");
        Assert.Equal(1, Level.manager.enemyCount);
        Assert.Equal(Level.manager.firstTilePosition.z + 9, Ask.Nearest("Target").position.z);
        Play.NoExceptions();
    }

    [Fact]
    public void TheGatesStayShutUntilTheLastEnemyFalls()
    {
        Play.ToFirstFight();
        Assert.Equal(2, Level.manager.enemyCount);
        // Hunt with leave 1 shoots all but one enemy; while he lives, the gate's child 2 stays
        // shown and the last tile is missing from freeTiles.
        Play.Hunt(leave: 1);
        Play.Do("wait 1");
        Assert.True(Level.manager.levelGate.GetChild(2).gameObject.activeSelf);
        Assert.DoesNotContain(Level.manager.lastTile[0].position, Level.manager.freeTiles);
        Play.Hunt();
        Play.Do("wait 1");
        Assert.False(Level.manager.levelGate.GetChild(2).gameObject.activeSelf);
        Assert.Contains(Level.manager.lastTile[0].position, Level.manager.freeTiles);
    }

    [Fact]
    public void ACivilianCalmedWhenTheLevelIsClearedStaysCalmAtTheNextShotOnThatLevel()
    {
        Play.ToFirstFight();
        Civilian[] calmed = { };
        // Up to eight levels are tried, each cleared and, if the hero fell, revived, until some
        // civilian has its private calmForever flag set.
        for (int i = 0; i < 8 && calmed.Length == 0; i++)
        {
            if (i > 0) Play.WalkToNextLevel();
            Play.Hunt();
            Play.GetUpOnce();
            Play.Do("wait 1");
            calmed = Level.manager.civilians.Where(c => c != null && Field(c, "calmForever")).ToArray();
        }
        Assert.NotEmpty(calmed);
        Play.Do("tap", "wait 0.5");
        Assert.All(calmed, c => Assert.False(Field(c, "desperate")));
    }

    [Fact]
    public void PoliceAreLeftOutOfTheGateCountWhetherShotOrLeftBehind()
    {
        Play.ToFirstFight();
        // What shooting five innocents does: the next level is a trouble level, its men police.
        Play.Do("click Level.ChangeKarma 5");
        // The level after the karma change has only police: enemyCount stays 0 even though Hunt,
        // which goes by the Enemy tag, still finds them and spares one.
        Play.Hunt();
        Play.GetUpOnce();
        Play.WalkToNextLevel();
        Assert.Equal(0, Level.manager.enemyCount);
        Play.Hunt(leave: 1);
        Assert.Equal(0, Level.manager.enemyCount);
        Play.GetUpOnce();
        Play.WalkToNextLevel();
        // The bandits on the following level are counted here, so an unchanged count after waiting
        // shows the policeman was never part of it.
        int bandits = Level.manager.enemyCount;
        Assert.True(bandits > 0);
        // The policeman left alive goes when his module is taken away.
        Play.Do("wait 4");
        Assert.Equal(bandits, Level.manager.enemyCount);
    }

    [Fact]
    public void OnlyAKillCountsAsABanditKilledWithTheWeapon()
    {
        // Event counts are kept by id across tests; the local Count reads 0 for an id never
        // reported, and the starting values are kept so only this test's increments are compared.
        var counts = GooglePlayGames.BasicApi.Events.EventsClient.counts;
        uint Count(string id) { uint c; counts.TryGetValue(id, out c); return c; }
        uint kills = Count(Events.killedBandits), revolverKills = Count(Events.killedBanditsRevolver);
        // From the second station one bandit in three takes two shots to fall.
        Play.ToFirstFight((Parameters.checkpointLevel, 3 * Parameters.checkpointSaveMultiplier));
        Play.Hunt();
        Play.GetUpOnce();
        Play.WalkToNextLevel();
        Play.Hunt();
        Assert.True(Count(Events.killedBandits) > kills);
        // The rise in bandit kills must equal the rise in revolver kills; the veteran save's
        // weapon is the revolver.
        Assert.Equal(Count(Events.killedBandits) - kills, Count(Events.killedBanditsRevolver) - revolverKills);
    }

    [Fact]
    public void AManFoundOnTheToiletStaysSeatedUntilHeGetsUp()
    {
        Play.ToFirstFight();
        Vector3 toilet = Ask.Nearest("Toilet").position;
        Play.Hunt("Toilet");
        // Single fails unless exactly one enabled Enemy sits on a toilet after the toilet is shot.
        Enemy seated = Engine.FindAll<Enemy>().Single(e => e.enabled && e.onToilet);
        Play.Do("swipe left", "wait 1.5");
        Assert.Equal(toilet, seated.transform.position);
        Play.Do("wait 1.5");
        Assert.False(seated.onToilet);
        Assert.NotEqual(toilet, seated.transform.position);
    }

    /// <summary>
    /// Reads a private bool instance field of Civilian by name through reflection; a name with no
    /// such field makes GetField return null and the call throw.
    /// </summary>
    static bool Field(Civilian civilian, string name)
    {
        return (bool)typeof(Civilian).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(civilian);
    }
}
