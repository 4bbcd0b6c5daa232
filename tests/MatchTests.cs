using System.Collections.Generic;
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
        for (int frame = 0; frame < 7.4f * 60; frame++)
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
        Play.Start("loading", ("started_games", 3));
        Play.Do("wait 0.1");
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartingAMatchShowsTheHudCountsTheMatchAndResumesPlay()
    {
        Play.Start("gameplay", Play.Veteran);
        Play.Do("click MainUI.StartGame");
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
        Play.WalkToNextLevel();
        Assert.Contains("LEVEL: 1", Play.Log);
        Assert.True(Level.manager.enemyCount > 0);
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
        Play.Hunt("Toilet");
        Assert.True(MainUI.manager.windowTutorial01.activeSelf);
        Play.WalkToNextLevel();
        Assert.Contains("LEVEL: 1", Play.Log);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
        Play.NoExceptions();
    }
}
