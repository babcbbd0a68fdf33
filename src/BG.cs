/*
 * Moves a background strip: on request it slides down or up 1000 units over two seconds, it jumps
 * 5500 units forward once it falls 1000 behind the player, and it scrolls left while D is held.
 * The isup flag turns repeated calls into no-ops.
 */
using UnityEngine;

public class BG : MonoBehaviour {

    private float movingDown;
    private float movingUp;

    private bool isup = true;

    void Start () {
    }

    void Update () {
        if (movingDown > 0) {
            movingDown -= Time.deltaTime;
            // The negative remainder clips the last frame. With 0.01 s left and a 0.03 s frame,
            // movingDown becomes -0.02 and the strip moves 500 × 0.01 = 5, so the whole trip
            // totals 1000.
            transform.Translate(0, -500 * (Time.deltaTime + Mathf.Min(movingDown, 0)), 0);
        }

        if (movingUp > 0) {
            movingUp -= Time.deltaTime;
            transform.Translate(0, 500 * (Time.deltaTime + Mathf.Min(movingUp, 0)), 0);
        }

        float px = Player.p.transform.position.x;
        if (transform.position.x < px - 1000) {
            Vector3 pos = transform.position;
            pos.x += 5500;
            transform.position = pos;
        }

        if (Input.GetKey("d") && GameController.CanMove()) {
            transform.Translate(-100 * Time.deltaTime, 0, 0, Space.World);
        }
    }

    public void MoveDown() {
        if ( isup ) {
            isup = false;
            movingDown = 2.0f;
        }
    }

    public void MoveUp() {
        if (!isup) {
            isup = true;
            movingUp = 2.0f;
        }
    }
}
