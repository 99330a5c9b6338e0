/*
 * Shows a random hunger remark with a timed fade. The text starts transparent, fades in after one
 * second, holds, then fades out; once nearly invisible, the buttons are activated and fading stops
 * for good.
 */
using UnityEngine;
using UnityEngine.UI;

public class TGComment : MonoBehaviour {
    string[,] comments;
    const int HUNGER = 0;
    public Text textComment;
    private float timeCommentDuration = 1f;
    private float timeComment;
    public Button[] button;
    private bool fade = true;

    public Text level;

    void Start() {
        // Only two of the 5 by 300 slots are filled, and Random.Range(0, 2) picks index 0 or 1.
        comments = new string[5, 300];
        comments[HUNGER, 0] = "Der Bauch spricht";
        comments[HUNGER, 1] = "Voller Bauch studiert nicht gerne";

        textComment.canvasRenderer.SetAlpha(0.0f);
        textComment.text = comments[HUNGER, Random.Range(0, 2)];
        timeComment = Time.time;
    }

    void Update() {
        if (fade) {
            if (textComment.canvasRenderer.GetAlpha() == 0) {
                if (Time.time > (timeComment + timeCommentDuration)) {
                    textComment.CrossFadeAlpha(1.0f, 0.6f, true);
                    timeComment = Time.time;
                    // The two-second hold counts from the start of the 0.6 second fade-in, leaving
                    // about 1.4 seconds at full alpha.
                    timeCommentDuration = 2;
                }
            }
            else if (textComment.canvasRenderer.GetAlpha() > 0 && Time.time > (timeComment + timeCommentDuration)) {
                // Reissued every frame until the falling alpha drops below 0.1.
                textComment.CrossFadeAlpha(0.0f, 0.6f, true);
                if (textComment.canvasRenderer.GetAlpha() < 0.1f) {
                    fade = false;
                    for (int i = 0; i< button.Length;i++) {
                        button[i].gameObject.SetActive(true);
                    }
                }
            } 
            
        }
    }
}
