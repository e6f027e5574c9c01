using System;
using System.Globalization;
using UnityEngine;

// Keys as the host reads them, one a line: each is pressed for one frame on pad 0, then released
// for one frame; "wait N" runs N seconds.
public static class Pad
{
    // Runs after each frame (the host prints and keeps the frame rate).
    public static Action onFrame = delegate { };

    public static void Send(params string[] lines)
    {
        foreach (string line in lines)
        {
            string[] word = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            if (word.Length == 2 && word[0] == "wait")
            {
                Step((int)Math.Ceiling(float.Parse(word[1], CultureInfo.InvariantCulture) * 60f - 1e-3));
                continue;
            }
            string key = word.Length == 1 ? word[0] : "";
            string axis = key == "up" || key == "down" ? "L_YAxis_0" : key == "left" || key == "right" ? "L_XAxis_0" : null;
            if (axis != null) EngineHost.SetAxis(axis, key == "up" || key == "right" ? 1f : -1f);
            else if (Array.IndexOf(new[] { "a", "b", "x", "y", "start", "lb", "rb" }, key) >= 0)
                EngineHost.Press(key == "start" ? "Start_0" : key.ToUpperInvariant() + "_0");
            else
            {
                Console.Error.WriteLine("unknown key: " + line);
                continue;
            }
            Step(1);
            if (axis != null) EngineHost.SetAxis(axis, 0f);
            Step(1);
        }
    }

    static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Step();
            onFrame();
        }
    }
}
