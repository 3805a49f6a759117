// The host's commands, shared by the console and the tests.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns typed command lines into calls on the active scene and answers with text. Every command
/// that acts on the scene ends with one Engine.Frame call of FrameTime. Unknown commands and failed
/// lookups come back as a one-line message rather than an exception.
/// </summary>
public static class Host
{
    /// <summary>
    /// The length, in seconds, of every frame the host runs. Wait counts in steps of this size.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Start(string scene)
    {
        SceneManager.LoadScene(scene);
        // The first frame of the newly loaded scene runs before Start returns.
        Engine.Frame(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // Stopping half a frame early rounds the time to the nearest whole frame despite float
        // drift. For example, Wait(1) runs 50 frames, not a stray 51st. Zero or negative seconds
        // run none.
        for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Engine.Frame(FrameTime);
    }

    /// <summary>Runs one command; returns what it prints.</summary>
    public static string Run(string line)
    {
        // There are at most four words, so the fourth keeps its spaces: "send Panel Say hello
        // there" gives the ARG "hello there". A blank line yields no words, so words[0] throws and
        // Run prints the usage text.
        string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        // Only a missing word or an unparsable number becomes the usage text. Any other exception
        // leaves Run.
        try
        {
            switch (words[0])
            {
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return string.Empty;
                // The rest of the line is rejoined, so button names with spaces work, with runs of
                // spaces collapsed to one.
                case "tap": return Tap(string.Join(" ", words.Skip(1)));
                case "send": return Send(words[1], words[2], words.Length > 3 ? words[3] : null);
                case "load": SceneManager.LoadScene(words[1]); Engine.Frame(FrameTime); return string.Empty;
                case "screen":
                    GameObject under = words.Length > 1 ? Find(words[1]) : null;
                    // A named root that is not found is reported. With no name, the whole active
                    // scene is printed.
                    return words.Length > 1 && under == null ? "no object " + words[1] + "\n" : Screen(under);
                default: return "unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return "usage: wait S | tap NAME | send NAME METHOD [ARG] | load SCENE | screen [NAME]\n";
        }
    }

    static GameObject Find(string name)
    {
        // Searches every object in the active scene, inactive ones included. Because OrderBy is
        // stable, active objects come first and each group keeps hierarchy order. An active object
        // therefore wins over an inactive one with the same name. Returns null if nothing matches.
        return Roots().SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject)
                .OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault(g => g.name == name);
    }

    static GameObject[] Roots()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects();
    }

    static string Tap(string name)
    {
        // GameObject.Find only sees active objects, so tap cannot reach hidden buttons, unlike
        // send.
        GameObject go = GameObject.Find(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button != null && button.isActiveAndEnabled)
        {
            // A throwing listener is reported, and the frame still runs.
            try { button.onClick.Invoke(); }
            catch (Exception e) { Engine.Report(e); }
            Engine.Frame(FrameTime);
            return string.Empty;
        }
        // When no enabled Button matches, the name is tried as the label of an on-screen GUI
        // button. It counts as found if the label is present after the frame.
        Engine.TapGui(name);
        Engine.Frame(FrameTime);
        return Engine.GuiLabels.Contains(name) ? string.Empty : "no active button " + name + "\n";
    }

    static string Send(string name, string method, string arg)
    {
        GameObject go = Find(name);
        if (go == null) return "no object " + name + "\n";
        foreach (Component c in go.GetComponents<Component>())
        {
            // Takes the first public method with this name whose parameter count matches: none
            // without ARG, one with it. Components are searched in their GetComponents order.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            // A FormatException from converting ARG is not caught here; it reaches Run's usage
            // message.
            object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            try { m.Invoke(m.IsStatic ? null : c, args); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
            Engine.Frame(FrameTime);
            return string.Empty;
        }
        return "no method " + method + " on " + name + "\n";
    }

    static object Convert(string arg, Type type)
    {
        // GameObject and Transform arguments are looked up by object name and may be null.
        if (type == typeof(GameObject)) return Find(arg);
        if (type == typeof(Transform)) return Find(arg)?.transform;
        if (type.IsEnum) return Enum.Parse(type, arg);
        // Other types are converted culture-independently, e.g. "3" to an int or "0.5" to a float.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The active objects, indented by depth, with their texts, sprites and sliders.</summary>
    public static string Screen(GameObject under = null)
    {
        var text = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]\n");
        foreach (GameObject root in under == null ? Roots() : new[] { under })
            Print(root, 0, text);
        foreach (string label in Engine.GuiLabels) text.Append("GUI button: " + label + "\n");
        return text.ToString();
    }

    static void Print(GameObject go, int depth, StringBuilder text)
    {
        // An inactive object hides its whole subtree from the listing.
        if (!go.activeInHierarchy) return;
        text.Append(new string(' ', depth * 2)).Append(go.name);
        Text label = go.GetComponent<Text>();
        if (label != null && label.text.Length > 0) text.Append(" \"" + label.text + "\"");
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) text.Append(" [" + image.sprite.name + "]");
        Slider slider = go.GetComponent<Slider>();
        // Shows value/max with up to two decimals, e.g. "(3.5/10)".
        if (slider != null) text.Append(" (" + slider.value.ToString("0.##") + "/" + slider.maxValue.ToString("0.##") + ")");
        text.Append('\n');
        foreach (Transform child in go.transform) Print(child.gameObject, depth + 1, text);
    }
}
