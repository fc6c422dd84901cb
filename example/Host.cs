using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's side: starts the game at the Menu scene and carries out typed commands.
/// </summary>
public static class Host
{
    public const string Help = "commands: click NAME [N], set NAME VALUE, wait SECONDS, show";

    /// <summary>Registers the scenes and resources and runs the Menu until it has started.</summary>
    public static void Start()
    {
        if (int.TryParse(Environment.GetEnvironmentVariable("RANDOM_SEED"), out int seed))
        {
            UnityEngine.Random.InitState(seed);
        }
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Step();
    }

    /// <summary>A tap takes one frame; when it loads a scene, one more frame lets the new scene start.</summary>
    static void Step()
    {
        if (Engine.Frame())
        {
            Engine.Frame();
        }
    }

    /// <summary>Carries out one command line and returns what it prints.</summary>
    public static string Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        float number = 0;
        bool hasNumber = words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words[0])
        {
            case "show" when words.Length == 1:
                return Engine.Describe();
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return "";
            case "click" when words.Length == 2 || (words.Length == 3 && hasNumber):
                return Click(words[1], (int)number) ? "" : "no button " + words[1] + (words.Length == 3 ? " " + words[2] : "") + Environment.NewLine;
            case "set" when words.Length == 3 && hasNumber:
                return Set(words[1], number) ? "" : "no slider " + words[1] + Environment.NewLine;
        }
        return "unknown command: " + line + " (" + Help + ")" + Environment.NewLine;
    }

    static bool Named(GameObject go, string name) => go.name == name || go.name == name + "(Clone)";

    static bool On(GameObject go, GameObject panel) => go == panel || (go.transform.parent != null && On(go.transform.parent.gameObject, panel));

    /// <summary>
    /// Active objects of that name that a tap reaches. A covering panel catches every tap, so while
    /// one is up only the objects on the front one (the last drawn) are reached.
    /// </summary>
    static IEnumerable<GameObject> Reachable(string name)
    {
        List<GameObject> active = Engine.ActiveObjects();
        GameObject front = active.LastOrDefault(go => go.GetComponent<CoveringPanel>() != null);
        return active.Where(go => Named(go, name) && (front == null || On(go, front)));
    }

    /// <summary>Taps the n-th reachable, interactable button on an object of that name, in hierarchy order.</summary>
    public static bool Click(string name, int n = 0)
    {
        Button button = Reachable(name).Select(go => go.GetComponent<Button>())
            .Where(b => b != null && b.enabled && b.interactable).Skip(n).FirstOrDefault();
        if (button == null)
        {
            return false;
        }
        button.onClick.Invoke();
        Step();
        return true;
    }

    /// <summary>Drags the slider on that object to the value.</summary>
    public static bool Set(string name, float value)
    {
        Slider slider = Reachable(name).Select(go => go.GetComponent<Slider>()).FirstOrDefault(s => s != null);
        if (slider == null)
        {
            return false;
        }
        slider.value = value;
        Step();
        return true;
    }
}

/// <summary>Marks a panel that the game shows over the screen as a popup or an end screen.</summary>
public class CoveringPanel : MonoBehaviour
{
}
