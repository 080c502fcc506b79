// The start: opens a scene of the build list, then runs one frame for each line of standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Keeps a second Main call in the same process from appending every scene to the build list
    /// again.
    /// </summary>
    static bool registered;

    public static void Main(string[] args)
    {
        if (!registered)
            Scenes.Register();
        registered = true;
        Host.Open(args.Length > 0 ? args[0] : "Start Menu");
        string line;
        // The loop ends when input runs out or when Application.Quit has set Host.quit.
        while (!Host.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>One typed line: click NAME, show, or the input held for [N] frames.</summary>
    public static void Run(string line)
    {
        // Empty words are dropped, so "click  Start  Game" joins back to "Start Game" for the name
        // lookup.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.FirstOrDefault() == "click")
        {
            Button button = Find(string.Join(" ", words.Skip(1)))?.GetComponent<Button>();
            // A missing or destroyed button, or one that is not interactable, makes the line do
            // nothing, and no frame runs for a click.
            if (button && button.interactable)
                button.onClick.Invoke();
            return;
        }
        if (words.FirstOrDefault() == "show")
        {
            Show();
            return;
        }
        // "3 Horizontal=0.5 Submit" runs 3 frames with that axis at 0.5 and Submit held; without a
        // leading number one frame runs and the first word counts as input too.
        bool counted = int.TryParse(words.FirstOrDefault(), out int frames);
        if (!counted)
            frames = 1;
        // Input is not carried between lines: a button held on two lines in a row reads as pressed
        // down only on the first frame of the first line.
        Input.axes.Clear();
        Input.held.Clear();
        foreach (string word in words.Skip(counted ? 1 : 0))
        {
            string[] axis = word.Split('=');
            if (axis.Length == 2)
                Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            else
                Input.held.Add(word);
        }
        for (int i = 0; i < frames && !Host.quit; i++)
            Host.Frame();
    }

    public static GameObject Find(string name) => UnityEngine.Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name);

    static void Show()
    {
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            string s = g.name + " " + (Vector2)g.transform.position;
            Vector2 up = g.transform.up;
            // Facing is printed only when the object is turned away from straight up by more than
            // a small tolerance.
            if (Mathf.Abs(up.x) > 0.01f || up.y < 0.99f)
                s += " facing " + up;
            if (g.GetComponent<Text>() is Text text)
                s += " \"" + text.text + "\"";
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
                s += " " + sprite.color;
            else if (g.GetComponent<Renderer>() is Renderer clouds)
                s += " offset " + clouds.material.offset;
            if (g.GetComponent<Animator>()?.parameters is Dictionary<string, object> values)
                s += " " + string.Join(" ", values.Select(v => v.Key + "=" + v.Value));
            if (g.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
                s += " sounds " + audio.playing.name + (audio.volume == 0 ? " (muted)" : "");
            if (g.GetComponent<Button>() is Button button)
                s += (button.interactable ? " [button]" : " [button off]") + (Host.selected == g ? " [selected]" : "");
            Console.WriteLine(s);
        }
    }
}
