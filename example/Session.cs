// A player's commands, one a line, and after each the visible texts that changed, as path: text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Session
{
    Dictionary<Text, (string, int)> shown = new Dictionary<Text, (string, int)>();
    List<(Text text, string line)> changes = new List<(Text, string)>();

    public bool Ended => Application.quitRequested;

    /// <summary>
    /// Runs one command and returns what it prints: the texts that changed or came into view.
    /// </summary>
    public string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : string.Empty;
        string name = words.Length > 1 ? words[1] : null;
        string rest = words.Length > 2 ? words[2] : null;
        string problem = null;
        switch (command)
        {
            case "click":
                Button button = Find<Button>(name).Where(b => b.interactable && !Covered(b.gameObject) && (rest == null || RowShows(b.gameObject, rest))).FirstOrDefault();
                if (button == null)
                    problem = "no button " + name + (rest == null ? string.Empty : " showing " + rest) + " to click";
                else
                    Engine.Guard(button.onClick.Invoke);
                break;
            case "type":
                InputField field = Find<InputField>(name).FirstOrDefault();
                if (field == null)
                    problem = "no field " + name;
                else
                    field.text = rest ?? string.Empty;
                break;
            case "pick":
                Dropdown dropdown = Find<Dropdown>(name).FirstOrDefault();
                if (dropdown == null || !int.TryParse(rest, out int index) || index < 0 || index >= dropdown.options.Count)
                    problem = "no dropdown " + name + " with option " + rest;
                else
                    Engine.Guard(() => dropdown.value = index);
                break;
            case "wait":
                if (!double.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                    problem = "wait takes seconds";
                else
                    for (int i = 0; i < Math.Round(seconds / Engine.FrameSeconds); i++)
                    {
                        Engine.Frame();
                        Track();
                    }
                break;
            case "show":
                Track();
                changes.Clear();
                return Show(name);
            case "quit":
                Application.Quit();
                break;
            default:
                problem = "commands: click NAME [TEXT], type NAME TEXT, pick NAME INDEX, wait SECONDS, show [NAME], quit";
                break;
        }
        return (problem == null ? string.Empty : "(" + problem + ")\n") + Changes();
    }

    static IEnumerable<GameObject> All(string under = null)
    {
        IEnumerable<GameObject> all = Engine.Tree(Scenes.canvas.gameObject);
        if (under != null)
            all = all.Where(g => g.name == under && g.activeInHierarchy).Take(1).SelectMany(Engine.Tree);
        return all.Where(g => g.activeInHierarchy);
    }

    /// <summary>
    /// Components named NAME, or whose label reads NAME, that are in view, in drawing order.
    /// </summary>
    static IEnumerable<T> Find<T>(string name) where T : Component
    {
        return All().Select(g => g.GetComponent<T>()).Where(c => c != null && (c.name == name || Shown(c.GetComponentInChildren<Text>()) == name));
    }

    /// <summary>
    /// An active full-screen panel drawn after an object takes its clicks.
    /// </summary>
    static bool Covered(GameObject go)
    {
        List<GameObject> order = Engine.Tree(Scenes.canvas.gameObject).ToList();
        return Scenes.covers.Any(c => c.activeInHierarchy && order.IndexOf(c) > order.IndexOf(go) && !Engine.Tree(c).Contains(go));
    }

    /// <summary>
    /// Whether the button's row (the list entry that holds it, else the button itself) shows a
    /// text, or a picture named, starting with text.
    /// </summary>
    static bool RowShows(GameObject button, string text)
    {
        Transform row = button.transform;
        while (row.parent != null && !(row.GetComponent<MonoBehaviour>()?.GetType().Name.EndsWith("Entry") ?? false))
            row = row.parent;
        if (row.parent == null)
            row = button.transform;
        return Engine.Tree(row.gameObject).Any(g => g.activeInHierarchy && ((Shown(g.GetComponent<Text>()) ?? string.Empty).StartsWith(text) || (g.GetComponent<Image>()?.sprite?.name ?? string.Empty).StartsWith(text)));
    }

    static string Shown(Text text)
    {
        return text == null ? null : Regex.Replace(text.text, "<[^>]*>", string.Empty).Replace("\n", "\\n");
    }

    static string Path(GameObject go)
    {
        List<string> names = new List<string>();
        for (Transform t = go.transform; t != Scenes.canvas; t = t.parent)
            names.Insert(0, t.name);
        return string.Join("/", names);
    }

    /// <summary>
    /// A card's face is hidden while its back is up.
    /// </summary>
    static bool Hidden(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            PlayingCard card = t.GetComponent<PlayingCard>();
            if (card != null)
                return card.cardBack.activeSelf;
        }
        return false;
    }

    /// <summary>
    /// Notes each visible text that changed or came into view since it was last looked at, and a
    /// message shown again.
    /// </summary>
    void Track()
    {
        Dictionary<Text, (string, int)> now = new Dictionary<Text, (string, int)>();
        foreach (GameObject go in All())
        {
            Text text = go.GetComponent<Text>();
            if (text == null || text.text.Length == 0 || Hidden(go))
                continue;
            now[text] = (Shown(text), text.version);
            if (!shown.TryGetValue(text, out (string, int) before) || before.Item1 != now[text].Item1 || (text == Scenes.ui.msgText && before.Item2 != text.version))
                changes.Add((text, Path(go) + ": " + Shown(text)));
        }
        shown = now;
    }

    /// <summary>
    /// What changed during the command: a text's last value, or every value of one that came and
    /// went, such as a message.
    /// </summary>
    string Changes()
    {
        Track();
        StringBuilder output = new StringBuilder();
        for (int i = 0; i < changes.Count; i++)
            if (!shown.ContainsKey(changes[i].text) || !changes.Skip(i + 1).Any(c => c.text == changes[i].text))
                output.Append(changes[i].line).Append('\n');
        changes.Clear();
        return output.ToString();
    }

    /// <summary>
    /// Every visible text under an object (all when null).
    /// </summary>
    static string Show(string under)
    {
        StringBuilder output = new StringBuilder();
        foreach (GameObject go in All(under))
            if (go.GetComponent<Text>() is Text text && text.text.Length > 0 && !Hidden(go))
                output.Append(Path(go)).Append(": ").Append(Shown(text)).Append('\n');
        return output.ToString();
    }
}
