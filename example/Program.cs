/*
 * Runs the game as a text console: it registers the two scenes, loads "splash", then turns each
 * input line into held or pressed keys and a number of fixed 0.02 s engine frames. After every
 * frame, Run prints each active Text whose string has changed. After every command except quit or
 * an unknown word, Status prints a one-line summary of the current scene. The loop ends at end of
 * input or when Do returns false for "quit".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host: loads "splash", then reads a command a line and prints what a player sees and hears.
public static class Program {

    const string Commands = "Commands: wait S, d S, space, click, quit";
    /// <summary>
    /// Last string printed for each Text. Run prints a line only when a Text's current string
    /// differs from this, so a caption held on screen for many frames is printed once.
    /// </summary>
    static Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Main() {
        Scenes.Register();
        Engine.Load("splash");
        Console.WriteLine(Commands);
        string line;
        while ((line = Console.ReadLine()) != null && Do(line)) {
        }
    }

    public static bool Do(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        float seconds = 0;
        if (words.Length > 1) {
            // If the number is missing or fails to parse, seconds stays 0, so "wait" or "d" alone
            // runs no frames but still prints the status.
            float.TryParse(words[1], out seconds);
        }

        if (command == "quit") {
            return false;
        } else if (command == "wait") {
            Run(seconds);
        } else if (command == "d") {
            // The key stays in Held for every frame of the run, so Input.GetKey("d") is true
            // throughout and released afterwards.
            Engine.Held.Add("d");
            Run(seconds);
            Engine.Held.Remove("d");
        } else if (command == "space") {
            // Pressed for exactly one 0.02 s frame, so GetKeyDown fires once per "space" command.
            Engine.Pressed.Add("space");
            Run(0.02f);
            Engine.Pressed.Remove("space");
        } else if (command == "click" && Engine.Scene == "scene" && GameController.gc.gameoverCG.gameObject.activeSelf) {
            // the game-over screen's Play again button
            GameController.gc.INPUT_PlayAgain();
            Run(0.02f);
        } else if (command == "click") {
            Console.WriteLine("There is nothing to click.");
        } else {
            Console.WriteLine(Commands);
            // Returns early so an unknown command prints no status line.
            return true;
        }
        Status();
        return true;
    }

    static void Run(float seconds) {
        // Converts seconds to 50 frames per second with rounding; for example, 2.5 s gives 125
        // frames, and 0.02 gives 1.
        for (int i = 0; i < Math.Round(seconds * 50); i++) {
            Engine.Frame(0.02f);
            foreach (GameObject o in Engine.Objects.Where(o => o.activeSelf)) {
                Text t = o.GetComponent<Text>();
                // GetValueOrDefault yields null for a Text not yet seen, so any non-empty first
                // string is printed.
                if (t != null && !string.IsNullOrEmpty(t.text) && t.text != shown.GetValueOrDefault(t)) {
                    Console.WriteLine($"{Engine.Clock:0.00}s {o.name}: {t.text}");
                }
                if (t != null) {
                    shown[t] = t.text;
                }
            }
        }
    }

    static void Status() {
        if (Engine.Scene == "splash") {
            // Scenes.Splash creates the SplashController's object first, so it is Objects[0] in
            // this scene.
            SplashController sc = Engine.Objects[0].GetComponent<SplashController>();
            Console.WriteLine($"{Engine.Clock:0.00}s logo {sc.img1.alpha:0.00}, title {sc.img2.alpha:0.00}");
            return;
        }
        GameController gc = GameController.gc;
        // Counts a stripe as sunk once its world y drops below -500, the same rule the tests use.
        int sunk = Engine.Objects.Count(o => o.activeSelf && o.GetComponent<BG>() != null && o.transform.position.y < -500);
        Console.WriteLine($"{Engine.Clock:0.00}s positivity {Player.p.Positivity:0.00}, sunk {sunk}/50, grey {gc.cam.backgroundColor.r:0.00}, game over {gc.gameoverCG.alpha:0.00}");
    }
}
