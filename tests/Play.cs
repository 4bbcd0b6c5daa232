using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Heyzap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as a player meets it: the host's scenes and typed commands, a save kept in memory,
/// time stepped in frames.
/// </summary>
static class Play
{
    static StringWriter log = new StringWriter();
    static int exceptions;

    public static string Log { get { return log.ToString(); } }

    /// <summary>A player past the tutorial, with the revolver and no bank gift due.</summary>
    public static (string, object)[] Veteran
    {
        get
        {
            return new (string, object)[] { ("tutorial", 1), ("started_games", 1), ("triedRandomChars", 1), ("chosenChar", 0), ("cw", 0), ("cwm", 0), ("cu", 0), ("hfg", 100), ("gl", 1), ("lts", DateTime.Now.ToBinary().ToString()) };
        }
    }

    public static void Start(string scene, params (string key, object value)[] save)
    {
        Engine.UnloadScene();
        log = new StringWriter();
        Engine.Output = log;
        Engine.UsePrefsFile(null);
        Engine.Seed(7);
        FreshLaunch();
        HZIncentivizedAd.Fetch();
        foreach (var (key, value) in save)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else PlayerPrefs.SetString(key, (string)value);
        }
        exceptions = Engine.Exceptions;
        Scenes.Register();
        // The app always opens on the loading screen, which sets the language up.
        Engine.LoadScene("loading");
        Engine.Step(Commands.FrameTime);
        if (scene == "loading") return;
        Engine.LoadScene(scene);
        Engine.Step(Commands.FrameTime);
    }

    static Dictionary<FieldInfo, object> launchStatics;

    /// <summary>
    /// Puts the statics of the game and its plug-ins back to what a new launch of the app has
    /// (copies of the values found before the first test ran), so that no test depends on another.
    /// </summary>
    static void FreshLaunch()
    {
        if (launchStatics == null)
        {
            launchStatics = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(Game).Assembly.GetTypes())
                if (!t.Name.Contains('<') && !t.IsGenericTypeDefinition)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) launchStatics[f] = Copy(f.GetValue(null));
        }
        foreach (var field in launchStatics) field.Key.SetValue(null, Copy(field.Value));
    }

    static object Copy(object value)
    {
        if (value is Array array) return array.Clone();
        if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Commands.Execute(c);
    }

    public static void NoExceptions() { Assert.True(exceptions == Engine.Exceptions, Log); }

    /// <summary>Walks to the column of the last tile, then up it until the next module is reached.</summary>
    public static void WalkToNextLevel()
    {
        Transform module = Level.manager.lastModule;
        for (int i = 0; i < 30 && Level.manager.lastModule == module; i++)
        {
            float dx = Level.manager.lastTile[0].position.x - Character.controller.currentPlayerTile.x;
            Do(dx > 0 && i % 4 != 3 ? "swipe right" : dx < 0 && i % 4 != 3 ? "swipe left" : "swipe up");
        }
        Do("wait 2.5");
    }

    /// <summary>Starts a veteran's match and walks through the station to the first fight.</summary>
    public static void ToFirstFight(params (string, object)[] save)
    {
        Start("gameplay", Veteran.Concat(save).ToArray());
        Do("click MainUI.StartGame", "wait 0.2");
        WalkToNextLevel();
    }

    /// <summary>A shot-down hero watches the revive video and gets up.</summary>
    public static void GetUpOnce()
    {
        if (Character.controller.lifeCount > 0) return;
        Do("wait 1.2", "click btBigReviveVideo.ShowVideo", "wait 0.1", "click MainUI.Continue", "wait 0.5");
        Hunt();
    }

    /// <summary>Stands still until the enemies have shot the hero down, walking on when none is left.</summary>
    public static void StandUntilShotDown()
    {
        for (int i = 0; i < 240 && Character.controller.lifeCount > 0; i++)
        {
            if (Level.manager.enemyCount > 0) Do("wait 0.5");
            else WalkToNextLevel();
        }
    }

    /// <summary>Steps into line with the nearest target of that tag and shoots until only leave are left.</summary>
    public static void Hunt(string tag = "Enemy", int leave = 0)
    {
        Hunt(t => t.tag == tag, leave);
    }

    public static void Hunt(Func<Transform, bool> wanted, int leave = 0)
    {
        Vector3? last = null;
        for (int i = 0; i < 60 && Level.manager.targetList.Count(t => t != null && wanted(t)) > leave && Character.controller.lifeCount > 0; i++)
        {
            // A wanted poster stepped on opens the papers; the player closes them to go on.
            if (Game.manager.isPaused && !Game.manager.isOver) Do("click Game.PauseResume", "wait 3.1");
            Vector3 me = Character.controller.currentPlayerTile;
            // A tile in the way of the last step forward: step aside.
            bool stuck = last.Equals(me);
            last = null;
            Transform enemy = Level.manager.targetList.Where(t => t != null && wanted(t))
                .OrderBy(t => Mathf.Abs(t.position.x - me.x) + Mathf.Abs(t.position.z - me.z)).FirstOrDefault();
            float dx = enemy.position.x - me.x, dz = enemy.position.z - me.z;
            int range = Character.controller.weaponRange;
            if (dx == 0 && Mathf.Abs(dz) <= range) Do(dz > 0 ? "hold up" : "hold down");
            else if (dz == 0 && Mathf.Abs(dx) <= range) Do(dx > 0 ? "hold right" : "hold left");
            else if ((dx != 0 && i % 3 != 2) || stuck) Do(dx > 0 || (dx == 0 && i % 2 == 0) ? "swipe right" : "swipe left");
            else
            {
                last = me;
                Do(dz > 0 ? "swipe up" : "swipe down");
            }
        }
    }
}

static class Ask
{
    public static bool Active(GameObject go) { return Engine.IsActive(go); }

    public static Transform Nearest(string tag)
    {
        Vector3 me = Character.controller.currentPlayerTile;
        return Level.manager.targetList.Where(t => t != null && t.tag == tag)
            .OrderBy(t => Mathf.Abs(t.position.x - me.x) + Mathf.Abs(t.position.z - me.z)).FirstOrDefault();
    }
}
