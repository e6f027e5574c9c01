/*
 * Runs the game headless and reports what it shows. Main starts the score server, points the menu
 * scene at its address and reads standard input on a background thread into a blocking queue. It
 * then loads scene 0 and loops: a queued line goes to Pad.Send, which steps its own frames and
 * calls Frame after each, and otherwise one idle frame is stepped. Frame prints any new level
 * loads and opened links, the menu now shown or its moved cursor, and every text that changed. The
 * static fields carry what was printed from one frame to the next, so only changes appear.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

// The start: does the engine's part for scene 0 (loads it, steps frames at 60 a second, hands the
// keys read from standard input to the input device) and prints what changes on screen.
public static class Program
{
    /// <summary>
    /// Checked in this order; the first active one whose root sits at x 0, y 0 counts as shown,
    /// since MenuScene parks every root at (500, 500, 500).
    /// </summary>
    static readonly string[] s_menus = { "StartMenu", "DifficultySelectMenu", "LeadBoard", "CreditMenu", "ConfirmMenu", "PauseMenu", "TutorialGroup", "EndMenu", "NameMenu" };
    /// <summary>
    /// Last text printed per TextMesh, so a text is printed again only when it changes.
    /// </summary>
    static readonly Dictionary<TextMesh, string> s_texts = new Dictionary<TextMesh, string>();
    static readonly Stopwatch s_clock = Stopwatch.StartNew();
    static GameObject s_menu;
    static string s_cursor;
    /// <summary>
    /// s_levels and s_urls count the records already printed, so Skip yields only the new ones.
    /// </summary>
    static int s_frame, s_levels, s_urls;
    static bool s_quit;

    public static void Main(string[] args)
    {
        // Port from the first argument, 8765 without one; leaving the using block closes the
        // listener.
        using (ScoreServer server = new ScoreServer(args.Length > 0 ? int.Parse(args[0]) : 8765))
        {
            MenuScene.scoreAddress = server.BaseAddress;
            BlockingCollection<string> lines = new BlockingCollection<string>();
            // Reading off the frame loop keeps ReadLine from blocking frames; as a background
            // thread it doesn't hold the process open at exit.
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                // Marks the end of input; the loop stops once the queue is also drained
                // (IsCompleted).
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            EngineHost.RegisterScene(0, MenuScene.Build);
            EngineHost.LoadScene(0);
            Pad.onFrame = Frame;
            while (!EngineHost.QuitRequested && !lines.IsCompleted)
            {
                string line;
                // TryTake doesn't wait; with no line pending a single frame runs.
                if (lines.TryTake(out line)) Pad.Send(line);
                else
                {
                    EngineHost.Step();
                    Frame();
                }
            }
        }
    }

    static void Frame()
    {
        s_frame++;
        foreach (int level in EngineHost.LoadedLevels.Skip(s_levels)) Console.WriteLine("LoadLevel(" + level + ")");
        foreach (string url in EngineHost.OpenedUrls.Skip(s_urls)) Console.WriteLine("OpenURL(" + url + ")");
        s_levels = EngineHost.LoadedLevels.Count;
        s_urls = EngineHost.OpenedUrls.Count;

        GameObject menu = s_menus.Select(GameObject.Find).FirstOrDefault(m => m != null && m.transform.localPosition.x == 0 && m.transform.localPosition.y == 0);
        string cursor = menu == null ? null : Cursor(menu);
        // A newly shown menu prints its whole item list; the same menu prints only a changed
        // cursor.
        if (menu != s_menu && menu != null)
        {
            List<string> items = new List<string>();
            foreach (Transform child in menu.transform)
            {
                // Children moved off the origin or with a hidden renderer aren't on screen.
                if (child.localPosition != Vector3.zero || (child.renderer != null && !child.renderer.enabled)) continue;
                string text = string.Join(" ", child.GetComponentsInChildren<TextMesh>().Select(t => t.text).Where(t => t != ""));
                // Buttons print their caption, in brackets when it is the cursor, as in "[New
                // Game]"; other children print as "Name: text".
                if (text != "") items.Add(child.name.StartsWith("Button") ? (text == cursor ? "[" + text + "]" : text) : child.name + ": " + text);
            }
            Console.WriteLine(menu.name + ": " + Line(string.Join(" | ", items)));
            // Records the texts just listed so the loop below doesn't print them again as changes.
            foreach (TextMesh t in menu.GetComponentsInChildren<TextMesh>()) s_texts[t] = t.text;
        }
        else if (menu != null && cursor != s_cursor) Console.WriteLine("  > " + cursor);
        s_menu = menu;
        s_cursor = cursor;

        foreach (TextMesh t in World.s_objects.ToArray().Select(o => o.GetComponent<TextMesh>()).Where(t => t != null))
        {
            string seen;
            // A text seen for the first time is only recorded, not printed.
            if (s_texts.TryGetValue(t, out seen) && seen != t.text) Console.WriteLine("  " + t.name + ": " + Line(t.text));
            s_texts[t] = t.text;
        }
        // A destroyed TextMesh compares equal to null through Object's operator, so its entry is
        // dropped.
        foreach (TextMesh gone in s_texts.Keys.Where(t => t == null).ToArray()) s_texts.Remove(gone);
        if (EngineHost.QuitRequested && !s_quit) Console.WriteLine("Quit");
        s_quit = EngineHost.QuitRequested;

        // Frame n is due n*1000/60 ms after start: frame 60 at 1000 ms, so at 980 ms elapsed it
        // sleeps 20. Behind schedule it doesn't sleep, letting frames catch up.
        int wait = (int)(s_frame * 1000L / 60 - s_clock.ElapsedMilliseconds);
        if (wait > 0) Thread.Sleep(wait);
    }

    // The highlighted button, or the tutorial page in front.
    static string Cursor(GameObject menu)
    {
        foreach (Transform child in menu.transform)
        {
            TextMesh text = child.GetComponent<TextMesh>();
            if (text == null) continue;
            // A button counts as highlighted when its material colour is anything but white, the
            // Material default.
            if (child.name.StartsWith("Button") && text.renderer.material.color != Color.white) return text.text;
            // The page in front is the one at the origin; MenuScene puts the others at z -100.
            if (child.name.StartsWith("Tutor") && child.localPosition == Vector3.zero) return text.text;
        }
        return null;
    }

    /// <summary>
    /// Keeps each report on one output line.
    /// </summary>
    static string Line(string text) { return text.Replace("\n", " / "); }
}
