/*
 * Runs a two-image splash on one timer. Each image fades in over a second with its sound, holds,
 * then fades out over a second, and the game scene loads at 8.5 s.
 */
using UnityEngine;

public class SplashController : MonoBehaviour {

    public CanvasGroup img1;
    public CanvasGroup img2;
    public AudioSource as1;
    public AudioSource as2;
    public float progress;

    void Start () {}

    void Update () {
        progress += Time.deltaTime;
        img1.alpha = 0f;
        img2.alpha = 0f;

        if (progress >= .5f && progress < 1.5f) {
            img1.alpha = progress - 0.5f;
            if (!as1.isPlaying) {
                as1.Play();
            }
        }
        if (progress >= 1.5f && progress <3f) {
            img1.alpha = 1;
        }
        if (progress >=3f && progress < 4f) {
            // Alpha falls as 4 - progress, for example 0.75 at 3.25 s. Resetting both alphas every
            // frame keeps the gaps between windows blank.
            img1.alpha = Mathf.Abs(4 - progress);
        }

        if (progress >= 4.5f && progress < 5.5f) {
            img2.alpha = progress - 4.5f;
            if (!as2.isPlaying) {
                as2.Play();
            }
        }
        if (progress >= 5.5f && progress <7f) {
            img2.alpha = 1;
        }
        if (progress >=7f && progress < 8f) {
            img2.alpha = Mathf.Abs(8 - progress);
        }
        if (progress >= 8.5f) {
            Application.LoadLevel("scene");
        }
    }
}
