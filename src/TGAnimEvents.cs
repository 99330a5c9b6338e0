/*
 * Callbacks that play the monk's bite, sweep and gong sounds on TGAnim's AudioSource when sound is
 * on, and set sitEnded or standEnded when called.
 */
using UnityEngine;

public class TGAnimEvents : MonoBehaviour {
    public bool sitEnded;
    public bool standEnded;
    public TGAnim tGAnim;

    void Start() {

    }

    void Update() {

    }

    public void TakeBite() {
        if (MTG.sound) {
            // Picks index 0 to 2, so eatSound needs at least three clips.
            tGAnim.aud.clip = tGAnim.eatSound[Random.Range(0, 3)];
            tGAnim.aud.Play();
        }
    }

    public void EventSweep() {
        if (MTG.sound) {
            tGAnim.aud.clip = tGAnim.sweep[Random.Range(0, tGAnim.sweep.Length)];
            tGAnim.aud.Play();
        }
    }
    public void GongHit() {
        if (MTG.sound) {
            tGAnim.aud.clip = tGAnim.gongSound;
            tGAnim.aud.Play();
        }
    }
    public void SitEnded() {
        Debug.Log("Called Ended Sit");
        sitEnded = true;
    }
    public void StandEnded() {
        Debug.Log("Called Ended Stand");
        standEnded = true;
    }
}
