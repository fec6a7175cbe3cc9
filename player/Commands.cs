using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the player's typed commands into button presses, touches and frames.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Runs one command line; returns what show prints, else null.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        string rest = string.Join(" ", words.Skip(1));
        Func<float[]> numbers = () => words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words[0])
        {
            case "press": Press(rest); break;
            case "tap":
            case "swipe": Swipe(numbers()); break;
            case "wait": for (int f = (int)Math.Round(numbers()[0] * 60); f > 0; f--) Frame(null, TouchPhase.Began); break;
            case "show": return Show();
            default: Engine.Log("unknown command: " + line); break;
        }
        return null;
    }

    static void Press(string name)
    {
        GameObject g = GameObject.Find(name);
        Button button = g == null ? null : g.GetComponent<Button>();
        if (button == null || !button.enabled) Engine.Log("nothing to press: " + name);
        else
        {
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Engine.Log(e);
            }
        }
    }

    static Vector2 lastScreen;

    /// <summary>
    /// One touch: it begins at the first point, moves to each next one over 6 frames and ends,
    /// without moving, in the frame after; a tap ends in the frame after it began.
    /// </summary>
    static void Swipe(float[] n)
    {
        Vector2 from = new Vector2(n[0], n[1]);
        Frame(from, TouchPhase.Began);
        for (int i = 2; i + 1 < n.Length; i += 2)
        {
            Vector2 to = new Vector2(n[i], n[i + 1]);
            for (int f = 1; f <= 6; f++) Frame(Vector2.Lerp(from, to, f / 6f), TouchPhase.Moved);
            from = to;
        }
        Frame(from, TouchPhase.Ended);
    }

    static void Frame(Vector2? point, TouchPhase phase)
    {
        if (point != null)
        {
            Vector2 screen = Camera.main.WorldToScreenPoint(point.Value);
            Vector2 delta = phase == TouchPhase.Began ? Vector2.zero : screen - lastScreen;
            Input.touches = new[] { new Touch { phase = phase, position = screen, rawPosition = screen, deltaPosition = delta } };
            lastScreen = screen;
        }
        Engine.Frame();
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// The time, each active Text and each active, enabled sprite on the screen.
    /// </summary>
    static string Show()
    {
        var screen = new StringBuilder(FormattableString.Invariant($"t={Time.time:F2}\n"));
        Camera camera = Camera.main;
        foreach (GameObject g in Engine.Scene())
        {
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled) screen.Append(g.name + ": " + text.text + "\n");
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            Vector3 p = g.transform.position, d = p - camera.transform.position;
            if (sprite != null && sprite.enabled && Math.Abs(d.y) <= camera.orthographicSize && Math.Abs(d.x) <= camera.orthographicSize * 9 / 16)
                screen.Append(FormattableString.Invariant($"{g.name} ({p.x:F2}, {p.y:F2})\n"));
        }
        return screen.ToString();
    }
}
