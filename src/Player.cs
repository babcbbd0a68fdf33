/*
 * Holds the Positivity score. Friends raise and lower it through GetRestored and GetHurt, walking
 * right drains it, and GameController reads it every frame. The static p is set in Awake for those
 * callers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

    public static Player p;
    public float Positivity = 2f;

    public Text text;

    float FriendTime;
    float totalmoved;

    public void GetHurt(float amt) {
        Debug.Log("hurt!");
        Positivity -= amt;
        GameController.gc.lose.Play();
    }

    public void GetRestored() {
        Debug.Log("heal!");
        Positivity++;
        GameController.gc.win.Play();
    }

    void Awake () {
        p = this;
    }

    void Start () {
        text.text = string.Empty;
    }
    
    void Update () {
        text.text = string.Empty;
        if (GameController.CanMove() && FriendTime > 0) {
            FriendTime -= Time.deltaTime;
            text.text = "Friend?";
        }

        if (GameController.CanMove() && Input.GetKeyDown("space")) {
            // Space restarts a two-second prompt window. The prompt check above runs first, so the
            // prompt appears from the next frame.
            FriendTime = 2.0f;
        }

        if (Input.GetKey("d") && GameController.CanMove()) {
            totalmoved += 100 * Time.deltaTime;
        }

        // The drains stack. Past 1000 moved, Positivity loses 0.1 per second; past 4000 it loses
        // 0.4 + 1 = 1.4 per second. Holding D adds 100 per second.
        if (totalmoved > 1000) {
            Positivity -= Time.deltaTime * 0.1f;
        }

        if (totalmoved > 2000) {
            Positivity -= Time.deltaTime * 0.1f;
        }

        if (totalmoved > 3000) {
            Positivity -= Time.deltaTime * 0.1f;
        }

        if (totalmoved > 3500) {
            Positivity -= Time.deltaTime * 0.1f;
        }

        if (totalmoved > 4000) {
            Positivity -= Time.deltaTime * 1f;
        }
    }
}
