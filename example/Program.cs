// The start: does the engine's part. It hands the stand-in the build list of scenes, reads one
// command a line ("N [KEY ...]" or "click NAME [VALUE]") and prints what is shown after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Program
{
    /// <summary>
    /// Prints the first screen after booting, then one reply for each input line until the input
    /// ends or something sets Engine.quit.
    /// </summary>
    public static void Main()
    {
        Boot();
        Console.WriteLine(Show());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
    }

    /// <summary>
    /// A number runs that many frames holding the listed keys, and they count as just pressed only
    /// in the first frame. For example, "3 A RightArrow" holds both keys for three frames but
    /// reports them down once. An unknown key name stops the line before any frame runs. A blank
    /// line runs no frame and only shows the state. Other words, or "click" with no name, return
    /// the help line.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 1 && words[0] == "click") Click(words[1], words.ElementAtOrDefault(2));
        else if (words.Length > 0 && int.TryParse(words[0], out int frames))
        {
            var keys = new KeyCode[words.Length - 1];
            for (int k = 1; k < words.Length; k++)
                if (!Enum.TryParse(words[k], out keys[k - 1])) return "unknown key " + words[k];
            for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame(keys, i == 0);
        }
        else if (words.Length > 0) return "commands: N [KEY ...] | click NAME [VALUE]";
        return Show();
    }

    /// <summary>Presses a shown, interactable button, or picks a value in a dropdown, as OnClick would.</summary>
    static void Click(string name, string value)
    {
        // Only active objects are searched, and the first object of that name that acts ends the
        // search. A button that is not interactable, a missing or out-of-range value, or no
        // matching object does nothing.
        foreach (var g in Engine.Live().Where(g => g.name == name))
        {
            var button = g.GetComponent<Button>();
            var dropdown = g.GetComponent<Dropdown>();
            if (button != null && button.interactable) { button.onClick(); return; }
            if (dropdown != null && int.TryParse(value, out int v) && v >= 0 && v < dropdown.options.Count)
            {
                // The stub's Dropdown neither updates its caption nor calls its listener when its
                // value is set, so both steps are done here by hand.
                dropdown.value = v;
                dropdown.RefreshShownValue();
                dropdown.onValueChanged(v);
                return;
            }
        }
    }

    public static string Show()
    {
        var scene = SceneManager.GetActiveScene();
        // Invariant culture keeps the time written as 1.50 rather than 1,50, whatever the
        // machine's locale.
        var o = new StringBuilder(string.Create(CultureInfo.InvariantCulture, $"scene {scene.name} ({scene.buildIndex}) time {Time.time:0.00}\n"));
        var buttons = Engine.Live().Where(g => g.GetComponent<Button>()?.interactable == true).Select(g => g.name);
        o.Append("buttons: " + string.Join(" ", buttons) + "\n");
        foreach (var g in Engine.Live())
        {
            // Children are shown as parent/child, the form the tests match, such as left1/Text.
            string name = g.transform.parent == null ? g.name : g.transform.parent.name + "/" + g.name;
            // Positions are listed only for bodies, cameras, obstacles, pooled spawns and fans,
            // the objects a run moves.
            if (g.GetComponent<Rigidbody>() != null || g.GetComponent<follow_player>() != null || g.GetComponent<enemy_move>() != null
                || g.GetComponent<objects>() != null || g.GetComponent<fan>() != null)
                o.Append($"{name} {g.transform.position}\n");
            // Empty texts are skipped, so a label appears only once a script writes to it.
            if (g.GetComponent<Text>() is Text t && t.text != "") o.Append($"{name}: {t.text}\n");
            if (g.GetComponent<Image>()?.enabled == true) o.Append($"{name}: shown\n");
            foreach (var s in g.GetComponent<Animation>()?.states ?? new())
                o.Append(string.Create(CultureInfo.InvariantCulture, $"{name} animation {s.Key}: {s.Value.time:0.00} of {s.Value.length:0.00}\n"));
        }
        // TrimEnd drops the last newline, so Console.WriteLine adds no blank line.
        return o.ToString().TrimEnd();
    }
}
