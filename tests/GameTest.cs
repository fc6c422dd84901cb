using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a clean world and launches the game at the Menu as the start program does, then
/// drives it through the buttons; no test may leave an exception behind.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
    protected readonly StringWriter console = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Console.SetOut(console);
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Host.Start();
    }

    public void Dispose() => Assert.Empty(Engine.Exceptions);

    /// <summary>Quits and launches again with the saved prefs.</summary>
    protected static void Relaunch()
    {
        string saved = File.ReadAllText(PrefsFile);
        Engine.Reset();
        File.WriteAllText(PrefsFile, saved);
        Host.Start();
    }

    protected static string Screen => Engine.Describe();

    /// <summary>The screen's lines for objects at that path.</summary>
    protected static List<string> Lines(string path) => Screen.Split(Environment.NewLine).Where(l => l.StartsWith(path + ":")).ToList();

    protected static string Line(string path) => Lines(path).SingleOrDefault();

    protected static void Click(string name, int n = 0) => Assert.True(Host.Click(name, n), "no button " + name);

    protected static void Wait(float seconds) => Engine.Run(seconds);

    protected static List<T> All<T>() => Engine.ActiveObjects().Select(go => go.GetComponent<T>()).Where(c => c != null).ToList();

    protected static List<Character> Fighters => CharacterData.Instance.listChar.charList;

    /// <summary>From the start screen to a battle on that stage button of the first planet.</summary>
    protected static void Battle(int stageButton = 0)
    {
        Click("PlayBtnClicked");
        Click("SelectBtn");
        Click("btn1", stageButton);
        Click("LoadPopUpChoose");
        Click("LoadSceenPlay");
    }

    /// <summary>Completes the first planet's maps up to that count, as winning them would.</summary>
    protected static void Complete(int maps)
    {
        for (int i = 0; i < maps; i++)
        {
            StageController.Instance.UnlockNextStageOnList(0, i);
        }
    }

    /// <summary>Waits for the stage's saucer and returns it.</summary>
    protected static enemyControl Saucer()
    {
        for (int i = 0; i < 100 && GameObject.Find("ufo1") == null; i++)
        {
            Wait(0.5f);
        }
        return GameObject.Find("ufo1").GetComponent<enemyControl>();
    }

    /// <summary>A copy of a prefab that a scene object holds, placed at a point.</summary>
    protected static GameObject Spawn(GameObject prefab, Vector3 at) => UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);

    protected static Vector3 PlayerAt => PlayerControl.Instance.transform.position;
}
