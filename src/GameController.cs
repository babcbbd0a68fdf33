/*
 * Builds the level by spawning 50 background strips, colouring them in a repeating cycle of four
 * and sorting them into four lists by index modulo 4. Each frame a timer drives the tutorial
 * captions and, through CanMove, gates all movement. Player.p.Positivity lowers the strip groups
 * at successive thresholds, greys the camera and fades in the game-over panel. The static gc is
 * set in Awake for other scripts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public static GameController gc;

    public GameObject PF_BG;

    public List<Color> Colors;

    public GameObject BGHolder;
    public Camera cam;
    public AudioSource win;
    public AudioSource lose;
    public AudioSource bgmusic;

    public CanvasGroup gameoverCG;
    public Text Speech;

    float progress;

    List<BG> BGList = new List<BG>();
    List<BG> BGList1 = new List<BG>();
    List<BG> BGList2 = new List<BG>();
    List<BG> BGList3 = new List<BG>();
    List<BG> BGList4 = new List<BG>();

    private void Awake() {
        gc = this;
    }

    void Start () {
        Screen.SetResolution(1200, 400, false);
        bgmusic.Play();

        Colors = new List<Color>();
        Colors.Add(new Color(221f / 255f, 161f / 255f, 174f/255f));
        Colors.Add(new Color(139f / 255f, 135f / 255f, 193f/255f));
        Colors.Add(new Color(145f / 255f, 201f / 255f, 132f/255f));
        Colors.Add(new Color(202f / 255f, 211f / 255f, 146f/255f));

        BGList = new List<BG>();
        for (int i = 0; i < 50; i++) {
            GameObject ngo = Instantiate(PF_BG);
            ngo.transform.SetParent(BGHolder.transform);
            ngo.transform.localScale = Vector3.one;
            // Strips start 80 units apart from -1000, so strip 49 sits at 2920.
            ngo.transform.localPosition = new Vector3((i * 80) - 1000, 0, 0);

            BG bg = ngo.GetComponent<BG>();
            Image img = ngo.GetComponent<Image>();
            img.color = Colors[i % Colors.Count];
            BGList.Add(bg);

            // This uses the same modulo as the colour, so each list holds every strip of one
            // colour.
            switch (i % 4) {
                case 0:
                    BGList1.Add(bg);
                    break;
                case 1:
                    BGList2.Add(bg);
                    break;
                case 2:
                    BGList3.Add(bg);
                    break;
                case 3:
                    BGList4.Add(bg);
                    break;

            }
        }
        Speech.text = string.Empty;
    }
    
    void Update () {
        progress += Time.deltaTime;
        // The caption is cleared every frame, so it is blank before 2 s and after 22 s and each
        // text shows only inside its window.
        Speech.text = string.Empty;
        if (progress > 2f) {
            if (progress < 4f) {
                Speech.text = "This is you!";
            } else if (progress < 16f) {
                Speech.text = "Look at all these friends you have!";
            } else if (progress < 18f) {
                Speech.text = "Well fuck.";
            } else if (progress < 20f) {
                Speech.text = "Let's find others!";
            } else if (progress < 22f) {
                Speech.text = "D to move. Space to interact.";
            }
        }

        // The thresholds are strict, so a Positivity of exactly 0 keeps BGList1 up. Calling
        // MoveDown or MoveUp every frame is fine because BG ignores repeats. BGList3 drops at -2,
        // before BGList2 at -4.
        if (Player.p.Positivity < 0f) {
            foreach(BG bg in BGList1) {
                bg.MoveDown();
            }
        } else {
            foreach (BG bg in BGList1) {
                bg.MoveUp();
            }
        }

        if (Player.p.Positivity < -2f) {
            foreach (BG bg in BGList3) {
                bg.MoveDown();
            }
        } else {
            foreach (BG bg in BGList3) {
                bg.MoveUp();
            }
        }

        if (Player.p.Positivity < -4f) {
            foreach (BG bg in BGList2) {
                bg.MoveDown();
            }
        } else {
            foreach (BG bg in BGList2) {
                bg.MoveUp();
            }
        }

        if (Player.p.Positivity < -6f) {
            foreach (BG bg in BGList4) {
                bg.MoveDown();
            }
        } else {
            foreach (BG bg in BGList4) {
                bg.MoveUp();
            }
        }

        if (Player.p.Positivity < -8f) {
            // greyC falls linearly from 115/255 at -8 to 0 at -16. At -12, top is -4 and greyC is
            // 115/255 × 0.5.
            float top = Player.p.Positivity + 8f;
            float greyC = (115f / 255f) * ((8f + top) / 8f);
            cam.backgroundColor = new Color(greyC, greyC, greyC);
        }

        if (Player.p.Positivity < -18f) {
            gameoverCG.gameObject.SetActive(true);
            // Alpha rises by a quarter per second, so the panel is opaque four seconds after
            // Positivity first passes -18.
            gameoverCG.alpha += Time.deltaTime / 4f;
        }
    }

    public static bool CanMove() {
        // This is true only after 20 s, the same moment the movement caption appears.
        return gc.progress > 20f;
    }

    public void INPUT_PlayAgain() {
        SceneManager.LoadScene("scene");
    }
}
