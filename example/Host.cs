// Host example, not part of the game: it does the engine's part for the game's scripts. It builds the
// scenes (Scenes.cs), runs the frames, turns the commands read from standard input into input, and
// prints the screen as text. The optional argument is the folder of the save (PlayerPrefs).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
            PlayerPrefs.folder = args[0];
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    // Loads the start scene, which opens "login", and runs the first frame there.
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        frames(3);
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        var n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0).ToArray();
        int needed = words[0] == "swipe" ? 4 : words[0] == "tap" ? 2 : words[0] == "click" || words[0] == "wait" ? 1 : 0;
        if (n.Length < needed)
        {
            Console.WriteLine("usage: click NAME | tap X Y | swipe X1 Y1 X2 Y2 | shake | wait SECONDS | screen");
            return;
        }
        switch (words[0])
        {
            case "click": click(words[1].Split('/')); break;
            case "tap": touch(new Vector2(n[0], n[1]), new Vector2(n[0], n[1]), false); break;
            case "swipe": touch(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), true); break;
            case "shake": shake(); break;
            case "wait": frames((int)Math.Round(n[0] / Engine.FrameStep)); break;
            case "screen": screen(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    private static void frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    // A pointer click on the first active object whose name (and its parents' names) end the path;
    // the nearest click handler on it or above it takes the click. Two frames let a scene it loads
    // start.
    private static void click(string[] path)
    {
        var target = Engine.Active<Transform>().FirstOrDefault(t => matches(t, path));
        if (target == null)
        {
            Console.WriteLine("nothing to click: " + string.Join("/", path));
            return;
        }
        for (var t = target; t != null; t = t.parent)
        {
            if (t.GetComponent<IPointerClickHandler>() is IPointerClickHandler handler)
            {
                handler.OnPointerClick(new PointerEventData());
                break;
            }
        }
        frames(2);
    }

    private static bool matches(Transform t, string[] path)
    {
        for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != path[i])
                return false;
        return true;
    }

    // One finger: down, moved (for a swipe), then up with a mouse-button release.
    private static void touch(Vector2 from, Vector2 to, bool moved)
    {
        touchFrame(from, TouchPhase.Began);
        if (moved)
            touchFrame(to, TouchPhase.Moved);
        Input.mouseButtonUp = true;
        touchFrame(to, TouchPhase.Ended);
        Input.mouseButtonUp = false;
        Input.touches = new Touch[0];
    }

    private static void touchFrame(Vector2 position, TouchPhase phase)
    {
        Input.touches = new[] { new Touch { position = position, phase = phase } };
        Engine.Frame();
    }

    // The phone jolts up from rest and settles back in steps too small to count as another jolt.
    private static void shake()
    {
        foreach (var y in new[] { 1.5f, 0.25f, -1f })
        {
            Input.acceleration = new Vector3(0, y, 0);
            Engine.Frame();
        }
    }

    // Each active object as a line, indented under its parent, with what its components show.
    private static void screen()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var go in Engine.objects.Where(o => o.transform.parent == null && o.activeSelf))
            print(go.transform, 1);
    }

    private static void print(Transform t, int depth)
    {
        var shown = t.gameObject.components.Select(c => c.Describe()).Where(d => d != null);
        Console.WriteLine(new string(' ', depth * 2) + string.Join(" ", shown.Prepend(t.name)));
        foreach (var child in t.children)
            if (child.gameObject.activeSelf)
                print(child, depth + 1);
    }
}
