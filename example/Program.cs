using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: loads gameScene on the stand-in for the Unity engine and plays it from gamepad input typed as lines
public static class Program
{
    /// <summary>
    /// Every line sets all four axes, so an axis that a line leaves out goes back to 0.
    /// </summary>
    static readonly string[] axes = { "Horizontal", "Vertical", "RightHorizontal", "RightVertical" };
    static readonly string[] buttons = { "Fire1", "Start" };

    public static void Main(string[] args)
    {
        // -screen-width W -screen-height H, as the Unity player takes them
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "-screen-width")
            {
                Screen.width = int.Parse(args[i + 1]);
            }
            else if (args[i] == "-screen-height")
            {
                Screen.height = int.Parse(args[i + 1]);
            }
        }

        SceneManager.Register("gameScene", GameScene.Build);
        // LoadScene only marks the scene as pending. Run(0) then builds it without playing a
        // frame, so the objects exist before the first line is read.
        SceneManager.LoadScene("gameScene");
        Engine.Run(0);

        // Each line: a number of frames (50 a second), then the axes and buttons held during them
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, float> held = new Dictionary<string, float>();
            int frames = 0;
            // A line is skipped when its first word is missing, is not an integer or is negative.
            // This reason wins over any bad word after it.
            string unread = words.Length == 0 || !int.TryParse(words[0], out frames) || frames < 0 ? "a number of frames first" : null;
            foreach (string word in words.Skip(1))
            {
                string[] pair = word.Split('=');
                if (pair.Length == 1 && buttons.Contains(word))
                {
                    held[word] = 1;
                }
                else if (pair.Length == 2 && axes.Contains(pair[0]) && float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) && Math.Abs(value) <= 1)
                {
                    held[pair[0]] = value;
                }
                else
                {
                    // The ??= keeps only the first unreadable word: for "10 Fire1 Left=1 Jump" the
                    // message names Left=1, not Jump.
                    unread ??= word + " is neither an axis from -1 to 1 nor a button";
                }
            }
            if (unread != null)
            {
                Console.WriteLine($"skipped \"{line}\": {unread}");
                continue;
            }

            foreach (string axis in axes)
            {
                Input.SetAxis(axis, held.GetValueOrDefault(axis));
            }
            // A button that a line leaves out is released. A button held over several lines keeps
            // the frame of its first press, so GetButtonDown is true only on the first frame run
            // after that press.
            foreach (string button in buttons)
            {
                Input.SetButton(button, held.ContainsKey(button));
            }
            // A count of 0 runs no frame but still prints, so the line "0" shows the current state
            // without changing it.
            Engine.Run(frames);
            Print();
        }
    }

    // The time, then each object: name, position, z angle, and what of colour, text, collider, camera rect and activity it has
    static void Print()
    {
        Console.WriteLine($"t={Time.time:F2}");
        foreach (GameObject gameObject in Engine.objects)
        {
            // Positions are world positions with two decimals. The z value is the angle from 0 to
            // 360, rounded to whole degrees.
            string state = $"  {gameObject.name} {gameObject.transform.position} z={gameObject.transform.rotation.eulerAngles.z:F0}";
            if (gameObject.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                state += " color=" + sprite.color;
            }
            if (gameObject.GetComponent<Text>() is Text text)
            {
                state += $" text=\"{text.text}\"";
            }
            if (gameObject.GetComponent<CircleCollider2D>() is CircleCollider2D collider)
            {
                state += collider.enabled ? " collider=on" : " collider=off";
            }
            if (gameObject.GetComponent<Camera>() is Camera camera)
            {
                state += " rect=" + camera.rect;
            }
            // Inactive objects are printed too and marked inactive, such as the hidden screens and
            // the enemy and bullet templates.
            Console.WriteLine(state + (gameObject.activeSelf ? " active" : " inactive"));
        }
    }
}
