/*
 * Drives the scenes through Program.Do, the same command path as the console, and checks timings,
 * positions and scores against the engine clock. Every command advances the clock in 0.02 s
 * frames, so each assertion's timing depends on the commands before it. Until converts an absolute
 * time into a wait. All reads live components from Engine.Objects so each check sees only active
 * objects. Because each Load clears Engine.Objects and resets Engine.Clock, every test starts from
 * an empty scene at time 0.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state (GameController.gc, Player.p), so the tests stay in one class and run one at a time.
public class Tests {

    /// <summary>
    /// Re-registering only overwrites the same two dictionary entries, so each test can call it
    /// safely.
    /// </summary>
    static void Load(string scene) {
        Scenes.Register();
        Engine.Load(scene);
    }

    static void Do(params string[] lines) {
        foreach (string line in lines) {
            Program.Do(line);
        }
    }

    static void Until(double time) {
        // Waits for the difference from the current clock, rounded to whole 0.02 s frames; for
        // example, Until(20.1) at clock 10 runs 505 frames. A time already passed gives a negative
        // wait, which runs no frames.
        Do("wait " + (time - Engine.Clock));
    }

    static T[] All<T>() {
        // Returns objects in creation order, so stripe i here is the i-th stripe the game created.
        return Engine.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    static int Sunk() {
        return All<BG>().Count(b => b.transform.position.y < -500);
    }

    [Fact]
    public void SplashFadesLogoThenTitleWithOneSoundEachThenLoadsTheScene() {
        TextWriter stdout = Console.Out;
        StringWriter heard = new StringWriter();
        // Captures stdout so the test can count the "sound:" lines printed by AudioSource.Play.
        Console.SetOut(heard);
        Load("splash");
        SplashController sc = All<SplashController>()[0];
        Do("wait 1");
        Assert.Equal(0.5, sc.img1.alpha, 1);
        Do("wait 1");
        Assert.Equal(1f, sc.img1.alpha);
        Do("wait 3");
        Assert.Equal(0f, sc.img1.alpha);
        Assert.Equal(0.5, sc.img2.alpha, 1);
        // 8.4 s in total so far, and the scene is still the splash; the next 0.2 s brings the
        // switch, which Engine.Frame carries out at the end of a frame.
        Do("wait 3.4");
        Assert.Equal("splash", Engine.Scene);
        Do("wait 0.2");
        Assert.Equal("scene", Engine.Scene);
        Console.SetOut(stdout);
        string[] lines = heard.ToString().Split('\n');
        Assert.Single(lines, l => l.EndsWith("sound: logo sound"));
        Assert.Single(lines, l => l.EndsWith("sound: title sound"));
    }

    [Fact]
    public void GameSetsUpWindowMusicAndFiftyStripes() {
        Load("scene");
        // One frame is enough for every Start to run, which creates the stripes and sets the
        // window.
        Do("wait 0.02");
        Assert.Equal(1200, Screen.width);
        Assert.Equal(400, Screen.height);
        Assert.True(GameController.gc.bgmusic.isPlaying);
        BG[] stripes = All<BG>();
        Assert.Equal(50, stripes.Length);
        for (int i = 0; i < 50; i++) {
            // Stripes are laid out 80 apart from -1000; for example, stripe 49 sits at 2920, and
            // their colours repeat every four stripes.
            Assert.Equal(i * 80 - 1000, stripes[i].transform.position.x);
            Assert.Equal(GameController.gc.Colors[i % 4], stripes[i].gameObject.GetComponent<Image>().color);
        }
    }

    [Fact]
    public void NarrationFollowsTheClock() {
        Load("scene");
        // An empty string is expected both before the first line and after the last.
        double[] times = { 1, 3, 10, 17, 19, 21, 23 };
        string[] said = { "", "This is you!", "Look at all these friends you have!", "Well fuck.", "Let's find others!", "D to move. Space to interact.", "" };
        for (int i = 0; i < times.Length; i++) {
            Until(times[i]);
            Assert.Equal(said[i], GameController.gc.Speech.text);
        }
    }

    [Fact]
    public void OldFriendsGiveTheirReasonAndLeaveTwoSecondsLater() {
        Load("scene");
        foreach (Friend f in All<Friend>()) {
            // Each friend is checked in turn: the reason shows just after its delay, and the
            // friend is gone within a little over two seconds.
            Until(f.TimeDelay + 0.1);
            Assert.Equal(f.Reason, f.text.text);
            Until(f.TimeDelay + 1.9);
            Assert.True(f.gameObject.activeSelf);
            Until(f.TimeDelay + 2.1);
            Assert.False(f.gameObject.activeSelf);
        }
    }

    [Fact]
    public void HoldingDScrollsStripesAndStrangersOnlyAfterTwentySeconds() {
        Load("scene");
        Until(10);
        BG[] stripes = All<BG>();
        PotentialFriend stranger = All<PotentialFriend>()[0];
        // Before 20 s, D and space have no effect: the stripes and the stranger stay put and the
        // player says nothing.
        Do("d 2", "space", "wait 1");
        Assert.Equal(-1000, stripes[0].transform.position.x);
        Assert.Equal(250, stranger.transform.position.x);
        Assert.Equal("", Player.p.text.text);
        Until(20.1);
        Do("d 1");
        // After 1 s of D from 20.1 s, both stripe 2 and the stranger have moved 100 left, and
        // stripe 0 is expected at 4400.
        Assert.Equal(-940, stripes[2].transform.position.x, 1f);
        Assert.Equal(150, stranger.transform.position.x, 1f);
        Assert.Equal(4400, stripes[0].transform.position.x, 1f);
    }

    [Fact]
    public void AStrangerNearAcceptsThenBackstabsOnceWhenLeftBehind() {
        Load("scene");
        Until(20.1);
        PotentialFriend stranger = All<PotentialFriend>()[0];
        // At x = 250 the stranger is too far away, so space changes nothing and positivity stays
        // at its starting 2.
        Do("space", "wait 3");
        Assert.Equal("", stranger.text.text);
        Assert.Equal(2f, Player.p.Positivity);
        // Walking 1.6 s brings the stranger close enough that space makes the player ask.
        Do("d 1.6", "space", "wait 1");
        Assert.Equal("Friend?", Player.p.text.text);
        Do("wait 1.1");
        Assert.Equal("Okay! :D", stranger.text.text);
        Assert.Equal(3f, Player.p.Positivity);
        Assert.True(GameController.gc.win.isPlaying);
        // Walking on 4.5 s leaves the accepted stranger behind, which triggers the backstab line
        // and the lose sound.
        Do("d 4.5");
        Assert.Equal("Heh, what a loser", stranger.text.text);
        Assert.True(GameController.gc.lose.isPlaying);
        Do("wait 1");
        Assert.Equal(1f, Player.p.Positivity);
        Assert.True(stranger.gameObject.activeSelf);
        Do("wait 1.5");
        Assert.False(stranger.gameObject.activeSelf);
    }

    [Fact]
    public void StrangersUpTo1100AlwaysAcceptAndARefusalHurtsOnce() {
        Load("scene");
        Do("wait 0.02");
        Assert.All(All<PotentialFriend>().Where(s => s.transform.position.x <= 1100), s => Assert.True(s.accepts));
        PotentialFriend stranger = All<PotentialFriend>()[0];
        // Forcing a refusal on the nearest stranger, which would otherwise accept.
        stranger.accepts = false;
        Until(20.1);
        Do("d 1.6", "space", "wait 2.1");
        Assert.Equal("Ew no!", stranger.text.text);
        Do("wait 1.8");
        Assert.Equal(1f, Player.p.Positivity);
        Assert.True(stranger.gameObject.activeSelf);
        Do("wait 0.2");
        Assert.False(stranger.gameObject.activeSelf);
    }

    [Fact]
    public void WalkingAloneDrainsPositivityUntilGameOver() {
        Load("scene");
        Until(20.1);
        Do("d 10.5");
        // Walking alone for 10.5 s from 20.1 s is expected to lower positivity from 2 to 1.95.
        Assert.Equal(1.95, Player.p.Positivity, 2);
        Do("wait 10");
        Assert.Equal(0.95, Player.p.Positivity, 2);
        Do("d 40", "wait 2");
        Assert.True(GameController.gc.gameoverCG.gameObject.activeSelf);
        Assert.True(GameController.gc.gameoverCG.alpha > 0);
    }

    [Fact]
    public void EachQuarterOfStripesSinksAtItsThresholdAndTheBackgroundGreys() {
        Load("scene");
        Do("wait 0.1");
        // Each pair of values sets positivity and expects the matching number of sunk stripes
        // after 2.1 s; the last pair, positivity 1, expects every stripe back up.
        float[] positivity = { -1, -3, -5, -7, 1 };
        int[] sunk = { 13, 25, 38, 50, 0 };
        for (int i = 0; i < sunk.Length; i++) {
            Player.p.Positivity = positivity[i];
            Do("wait 2.1");
            Assert.Equal(sunk[i], Sunk());
        }
        Player.p.Positivity = -8;
        Do("wait 0.02");
        // At -8 the background is still its starting grey; at -12 the red channel is expected at
        // half that value.
        Assert.Equal(115 / 255.0, GameController.gc.cam.backgroundColor.r, 3);
        Player.p.Positivity = -12;
        Do("wait 0.02");
        Assert.Equal(115 / 255.0 / 2, GameController.gc.cam.backgroundColor.r, 3);
    }

    [Fact]
    public void PlayAgainLoadsTheSceneAfresh() {
        Load("scene");
        GameController first = GameController.gc;
        Do("wait 1", "click");
        // Before game over, "click" has nothing to act on, so the same controller remains.
        Assert.Same(first, GameController.gc);
        // A low enough positivity brings up the game-over screen within a second, and the next
        // click reloads the scene with a new controller.
        Player.p.Positivity = -19;
        Do("wait 1", "click");
        Assert.NotSame(first, GameController.gc);
        Assert.Equal(2f, Player.p.Positivity);
        Assert.False(GameController.gc.gameoverCG.gameObject.activeSelf);
    }
}
