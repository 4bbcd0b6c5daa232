/*
 * Turns each typed line into simulated input or a printout. Execute splits off the command word
 * and acts on it: touches, key presses, button methods called through reflection, or flags set on
 * HZIncentivizedAd and QuestsClient. Every input advances Engine by whole frames of FrameTime, so
 * time passes only when a command steps it. After each command, SettleLoading runs the loading
 * scene until it hands over, and Start uses the same path for the first load. State, Texts, Prefs
 * and the notifications listing only read the current scene, the saves and the schedule.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using GooglePlayGames.BasicApi.Quests;
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The typed commands: what a finger or a button does, and what lets a player see. One command a
/// line; time passes only in frames of simulated time.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Every step below advances by this, so a simulated second is 60 frames; Wait, Gesture and
    /// SettleLoading all count frames of it.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    public const string Help =
        "swipe up|down|left|right   step one tile (turning first)\n" +
        "hold up|down|left|right    aim without stepping, then release to shoot\n" +
        "tap                        shoot where the hero faces\n" +
        "key Escape|A|D|Alpha1|JoystickButton9\n" +
        "click Class.Method [arg]   what a button does (Class may be the button's object name)\n" +
        "wait SECONDS               let time pass\n" +
        "app pause|resume           the phone sends the game to the background and back\n" +
        "ads on|off|skip|watch      rewarded videos served or not; the viewer skips or watches\n" +
        "quests accept|claim [JSON]|none   the choice made in the quests screen\n" +
        "state | texts | prefs | notifications | scene | help";

    /// <summary>
    /// Every touch begins here, and a swipe ends 500 pixels away as Direction gives. For example,
    /// up ends at (540, 1700).
    /// </summary>
    static readonly Vector2 screenPoint = new Vector2(540, 1200);

    /// <summary>Starts the game: registers the scenes and loads build index 0, the loading screen.</summary>
    public static void Start()
    {
        // Scenes must be registered before the first LoadScene, which finds a scene's builder by
        // its name.
        Scenes.Register();
        Engine.LoadScene("loading");
        SettleLoading();
    }

    /// <summary>The loading screen moves on by itself; this runs it until it has.</summary>
    public static void SettleLoading()
    {
        // Holds the last text printed, so each change on the loading screen is printed once rather
        // than every frame it shows.
        string shown = "";
        if (SceneManager.GetActiveScene().name != "loading") return;
        // Runs at most 900 frames, 15 simulated seconds, and stops on the first frame the active
        // scene is no longer the loading screen.
        for (int frame = 0; frame < 15 * 60 && SceneManager.GetActiveScene().name == "loading"; frame++)
        {
            foreach (Text text in Engine.FindAll<Text>())
                if (text.text != shown) Print("[screen] " + (shown = text.text));
            Engine.Step(FrameTime);
        }
        // One more frame after the loop, so the scene that took over has stepped once before the
        // next command is read.
        Engine.Step(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // The 1e-4 margin absorbs float drift in t. Wait(0.3) takes 18 frames, not a 19th caused
        // by eighteen added sixtieths landing just short of 0.3. Zero or negative seconds take no
        // frame at all.
        for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Engine.Step(FrameTime);
    }

    public static void Execute(string line)
    {
        // At most two pieces: the command word and the rest of the line as one argument, so a
        // quests claim keeps JSON that contains spaces whole.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing and are not echoed.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        Engine.Output.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "swipe": Gesture(Direction(arg), false); break;
            case "hold": Gesture(Direction(arg), true); break;
            case "tap": Gesture(Vector2.zero, false); break;
            // Enum.Parse throws on a name KeyCode lacks. The exception leaves Execute, and Program
            // prints its message and reads on.
            case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
            case "click": Click(arg); break;
            // Invariant culture, so the decimal point is always a dot whatever the machine's
            // locale.
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "app":
                // Any argument other than pause counts as resuming. The frame after lets the game
                // react to the change.
                Engine.ApplicationPause(arg == "pause");
                Engine.Step(FrameTime);
                break;
            case "ads":
                // on and off choose whether videos are served. Any other word sets skip, true only
                // for skip, so watch clears it. Only on fetches a video right away.
                if (arg == "on" || arg == "off") HZIncentivizedAd.served = arg == "on";
                else HZIncentivizedAd.skip = arg == "skip";
                if (arg == "on") HZIncentivizedAd.Fetch();
                break;
            case "quests":
                string[] parts = arg.Split(' ', 2);
                // accept and claim pick their result; any other first word, such as none, counts
                // as the user cancelling. JSON after the word becomes the reward data; without it,
                // the earlier reward data stays.
                QuestsClient.choice = parts[0] == "accept" ? QuestUiResult.UserRequestsQuestAcceptance : parts[0] == "claim" ? QuestUiResult.UserRequestsMilestoneClaiming : QuestUiResult.UserCanceled;
                if (parts.Length > 1) QuestsClient.rewardData = parts[1];
                break;
            case "state": State(); break;
            case "texts": Texts(); break;
            case "prefs": Prefs(); break;
            case "notifications":
                foreach (NotificationParams n in NotificationManager.scheduled) Print(n.Id + " in " + n.Delay + ": " + n.Title);
                break;
            case "scene": Print(SceneManager.GetActiveScene().name); break;
            case "help": Print(Help); break;
            default: Print("Unknown command: " + words[0] + " (type help)"); break;
        }
        // Whatever the command did, a return to the loading screen is run through before the next
        // line.
        SettleLoading();
    }

    static void Print(string text) { Engine.Output.WriteLine(text); }

    static Vector2 Direction(string name)
    {
        switch (name)
        {
            case "up": return new Vector2(0, 500);
            case "down": return new Vector2(0, -500);
            case "left": return new Vector2(-500, 0);
            case "right": return new Vector2(500, 0);
            default: throw new ArgumentException("direction: up, down, left or right");
        }
    }

    // A finger: down, held (long enough for the aim sign when holding), moved, lifted; then the
    // step or shot gets time to play out.
    static void Gesture(Vector2 move, bool hold)
    {
        // A tap has zero move, so it begins and ends at screenPoint and gets no Moved frame.
        Vector2 end = new Vector2(screenPoint.x + move.x, screenPoint.y + move.y);
        Engine.SetTouch(screenPoint, TouchPhase.Began);
        Engine.Step(FrameTime);
        if (hold)
        {
            // 20 stationary frames, a third of a simulated second, come before the finger moves or
            // lifts.
            for (int i = 0; i < 20; i++)
            {
                Engine.SetTouch(screenPoint, TouchPhase.Stationary);
                Engine.Step(FrameTime);
            }
        }
        if (move.x != 0 || move.y != 0)
        {
            Engine.SetTouch(end, TouchPhase.Moved);
            Engine.Step(FrameTime);
        }
        Engine.SetTouch(end, TouchPhase.Ended);
        Engine.Step(FrameTime);
        // 18 more frames for the step or shot to play out. A tap thus costs 20 frames, a swipe 21
        // and a hold with a direction 41.
        Wait(0.3f);
    }

    static void Key(KeyCode key)
    {
        // Down and up each get their own frame, so the game sees the key pressed in one frame and
        // released in the next.
        Engine.KeyDown(key);
        Engine.Step(FrameTime);
        Engine.KeyUp(key);
        Engine.Step(FrameTime);
    }

    /// <summary>Calls the public method a scene's button is wired to, on the scene's component.</summary>
    static void Click(string arg)
    {
        string[] parts = arg.Split(' ', 2);
        string[] target = parts[0].Split('.');
        // The number of parameters the method must take: 1 when an argument follows the name, else
        // 0.
        int count = parts.Length > 1 ? 1 : 0;
        MethodInfo method = null;
        object component = null;
        // The target is a class, or the name of the button's object when several share a class.
        foreach (MonoBehaviour mb in Engine.FindAll<MonoBehaviour>())
        {
            // The first MonoBehaviour whose type name or object name matches, and whose type has a
            // public method of that name and parameter count, wins. A match without such a method
            // is passed over.
            if (mb.GetType().Name != target[0] && mb.name != target[0]) continue;
            method = Array.Find(mb.GetType().GetMethods(), m => m.Name == target[1] && m.GetParameters().Length == count);
            if (method != null) { component = mb; break; }
        }
        if (component == null)
        {
            Print("No button calls " + parts[0] + (count == 1 ? " with an argument" : "") + " in this scene");
            return;
        }
        // The text argument is converted to the method's single parameter type by Argument.
        object[] args = count == 0 ? null : new[] { Argument(method.GetParameters()[0].ParameterType, parts[1]) };
        method.Invoke(component, args);
        // One frame lets the scene respond to the call.
        Engine.Step(FrameTime);
    }

    static object Argument(Type type, string text)
    {
        // A GameObject argument is looked up by name among all objects, inactive ones included,
        // and the first match in walk order is used.
        if (type == typeof(GameObject))
        {
            foreach (Transform t in FindAllIncludingInactive())
                if (t.name == text) return t.gameObject;
            throw new ArgumentException("no object named " + text);
        }
        // Anything else goes through Convert.ChangeType, so "3" becomes an int for an int
        // parameter; text that cannot convert throws.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static IEnumerable<Transform> FindAllIncludingInactive()
    {
        // Starts from each root transform FindAll returns and walks its whole subtree; childCount
        // and GetChild count inactive children too.
        foreach (Transform root in Engine.FindAll<Transform>())
            if (root.parent == null)
                foreach (Transform t in Walk(root)) yield return t;
    }

    static IEnumerable<Transform> Walk(Transform t)
    {
        // Depth-first order, each parent before its children.
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            foreach (Transform child in Walk(t.GetChild(i))) yield return child;
    }

    static void State()
    {
        Print("scene: " + SceneManager.GetActiveScene().name);
        // Outside gameplay, or before the hero and level exist, only the scene name prints.
        if (Character.controller == null || Level.manager == null || SceneManager.GetActiveScene().name != "gameplay") return;
        Character hero = Character.controller;
        Level level = Level.manager;
        Print("player: tile " + hero.currentPlayerTile + ", lives " + hero.lifeCount + ", weapon " + hero.weaponType + " range " + hero.weaponRange);
        Print("level: " + level.levelCount + " (" + (level.lastModule == null ? "" : level.lastModule.name) + "), enemies " + level.enemyCount + ", karma " + level.karma);
        List<string> targets = new List<string>();
        foreach (Transform t in level.targetList)
            if (t != null && t != hero.transform) targets.Add(t.tag + " " + t.name + " " + t.position);
        Print("targets: " + string.Join("; ", targets));
        Print("balance: " + Stats.manager.totalBankBalance + ", started " + Game.manager.hasStarted + ", paused " + Game.manager.isPaused + ", over " + Game.manager.isOver);
    }

    static void Texts()
    {
        foreach (Text t in Engine.FindAll<Text>())
            if (t.text != "") Print(t.name + ": " + t.text);
        foreach (TextMesh t in Engine.FindAll<TextMesh>())
            if (t.text != "") Print(t.name + ": " + t.text);
        List<string> panels = new List<string>();
        foreach (Transform t in Engine.FindAll<Transform>())
            if (t.name.StartsWith("panel") || t.name.StartsWith("window") || t.name == "secondChance" || t.name == "secondChanceConfirmation")
                panels.Add(t.name);
        Print("open: " + string.Join(", ", panels));
    }

    static void Prefs()
    {
        foreach (KeyValuePair<string, string> p in Engine.Prefs()) Print(p.Key + " = " + p.Value);
    }
}
