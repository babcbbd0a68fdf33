/*
 * Builds each scene's objects in code and registers the builders with Engine.Scenes, so
 * Engine.Load can run them by name. Every object created here joins Engine.Objects. The scripts'
 * fields are wired to those objects before the first frame runs their Start methods.
 */
using UnityEngine;
using UnityEngine.UI;

// The two scenes, built in code as the engine would load them from the build's scene list.
public static class Scenes {

    public static void Register() {
        Engine.Scenes["splash"] = Splash;
        Engine.Scenes["scene"] = Game;
    }

    /// <summary>
    /// Creating the GameObject adds it to Engine.Objects, and AddComponent runs the component's
    /// Awake at once, before the caller sets any fields.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() {
        return new GameObject(name).AddComponent<T>();
    }

    static void Splash() {
        // Created first so it becomes Engine.Objects[0], which Program.Status reads.
        SplashController sc = Add<SplashController>("splash");
        sc.img1 = Add<CanvasGroup>("logo");
        sc.img2 = Add<CanvasGroup>("title");
        sc.as1 = Add<AudioSource>("logo sound");
        sc.as2 = Add<AudioSource>("title sound");
    }

    static void Game() {
        Player player = Add<Player>("you");
        player.text = player.gameObject.AddComponent<Text>();

        GameController gc = Add<GameController>("game");
        // The stripe template is set inactive, so Engine.Frame skips its scripts, and Tests.All,
        // which lists only active objects, does not count it as one of the fifty stripes.
        gc.PF_BG = new GameObject("stripe");
        gc.PF_BG.AddComponent<BG>();
        gc.PF_BG.AddComponent<Image>();
        gc.PF_BG.SetActive(false);
        gc.BGHolder = new GameObject("background");
        gc.cam = Add<Camera>("camera");
        // The starting grey, 115/255 (about 0.451) per channel; the background-grey test checks
        // this red value.
        gc.cam.backgroundColor = new Color(115f / 255f, 115f / 255f, 115f / 255f);
        gc.win = Add<AudioSource>("win");
        gc.lose = Add<AudioSource>("lose");
        gc.bgmusic = Add<AudioSource>("music");
        gc.Speech = Add<Text>("narrator");
        gc.gameoverCG = Add<CanvasGroup>("game over");
        gc.gameoverCG.gameObject.SetActive(false);

        string[] names = { "Sam", "Alex", "Jo", "Kim" };
        string[] reasons = { "Moving away!", "Too busy.", "New friends.", "Bye." };
        for (int i = 0; i < names.Length; i++) {
            Friend f = Add<Friend>(names[i]);
            // Old friends act at 6, 9, 12 and 15 seconds, three seconds apart.
            f.TimeDelay = 6 + i * 3;
            f.Reason = reasons[i];
            f.text = f.gameObject.AddComponent<Text>();
            // Friends stand behind the player at x = -60, -110, -160 and -210.
            f.transform.position = new Vector3(-60 - i * 50, 0, 0);
        }

        // The eight strangers' starting x positions, from 250 up to 3500.
        float[] xs = { 250, 600, 1000, 1300, 1700, 2200, 2800, 3500 };
        for (int i = 0; i < xs.Length; i++) {
            PotentialFriend pf = Add<PotentialFriend>("stranger " + (i + 1));
            pf.text = pf.gameObject.AddComponent<Text>();
            pf.transform.position = new Vector3(xs[i], 0, 0);
        }
    }
}
