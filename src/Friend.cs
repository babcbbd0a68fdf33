/*
 * Shows Reason once TimeDelay seconds have passed since it became active, then deactivates the
 * whole object two seconds later; until then the text stays blank.
 */
using UnityEngine;
using UnityEngine.UI;

public class Friend : MonoBehaviour {

    public float TimeDelay;
    public string Reason;
    public Text text;

    float progress;

    void Start () {
        text.text = string.Empty;
    }
    
    void Update () {
        progress += Time.deltaTime;
        if (progress > TimeDelay) {
            text.text = Reason;
        }
        if (progress > TimeDelay + 2) {
            gameObject.SetActive(false);
        }
    }
}
