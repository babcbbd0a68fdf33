/*
 * Scrolls with the background and answers once when space is pressed within 100 units of the
 * player. Accepting gives +1 Positivity; refusing gives -1 and hides the object after four
 * seconds. An accepting friend later hurts the player by 2 once they are over 300 units apart,
 * then disappears.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotentialFriend : MonoBehaviour {

    bool interacted;

    public Text text;
    public bool accepts;

    float progress;

    float backstabs = 2.0f;

    bool HurtPlayer;
    bool HelpedPlayer;

    void Start () {
        text.text = string.Empty;
        // Characters past local x 1100 refuse half the time; closer ones always accept.
        if (transform.localPosition.x > 1100) {
            accepts = Random.Range(0, 2) == 0;
        } else {
            accepts = true;
        }
    }
    
    void Update () {
        if (Input.GetKey("d") && GameController.CanMove()) {
            transform.Translate(-100 * Time.deltaTime, 0, 0, Space.World);
        }

        text.text = string.Empty;
        if (interacted) {
            progress += Time.deltaTime;
            // progress counts only after the interaction, so the reply shows from 2 to 4 s. The
            // HelpedPlayer and HurtPlayer flags make each effect fire only once.
            if (progress > 2f && progress < 4f) {
                if (accepts) {
                    text.text = "Okay! :D";
                    if (!HelpedPlayer) {
                        HelpedPlayer = true;
                        Player.p.GetRestored();
                    }
                } else {
                    text.text = "Ew no!";
                    if (!HurtPlayer) {
                        HurtPlayer = true;
                        Player.p.GetHurt(1f);
                    }
                }
            } else if ( progress >= 4f) {
                if (!accepts ) {
                    gameObject.SetActive(false);
                }
            }
        }

        if (!interacted && Input.GetKeyDown("space")) {
            float px = Player.p.transform.position.x;
            if (Mathf.Abs(transform.position.x - px) < 100) {
                interacted = true;
            }
        }

        if (interacted && accepts) {
            float px = Player.p.transform.position.x;
            if (Mathf.Abs(transform.position.x - px) > 300) {
                // Time spent beyond 300 units uses up two seconds of taunting, after which the
                // object hides.
                backstabs -= Time.deltaTime;
                if (backstabs > 0) {
                    text.text = "Heh, what a loser";
                    if (!HurtPlayer) {
                        HurtPlayer = true;
                        Player.p.GetHurt(2f);
                    }
                } else {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
