/*
 * Handles the player's side of the gong. Once the player's GongMovement is ready, a click starts a
 * strike and holding the button speeds the animation up every frame. A player chime within 0.1
 * seconds of the master's latest chime counts as a hit, with dust on both figures and a bell. When
 * the master reaches duration chimes, both figures stop.
 */
using UnityEngine;

public class GongControl : MonoBehaviour {

    AudioSource aud;
    public AudioClip bellRythm;

    public Transform master;

    GongControlMaster contrMaster;
    GongMovement mov;
    GongMovement movMaster;

    /// <summary>
    /// The number of matched chimes; GongLevels compares it with the master's chime count.
    /// </summary>
    public int hits;

    public bool play;

    /// <summary>
    /// Applied squared, about 1.0404 per held frame, so 10 frames take the speed from 1 to about
    /// 1.49. The rise depends on frame rate.
    /// </summary>
    float accelerate = 1.02f;

    public float duration = 10.0f;

	// Use this for initialization
	void Start () {
        mov = GetComponent<GongMovement>();
        movMaster = master.GetComponent<GongMovement>();
        contrMaster=master.GetComponent<GongControlMaster> ();

        aud = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        if (mov.readyState) {
           
            if (Input.GetMouseButtonDown(0))
            {
               mov.ChimeGong();
                mov.anim.speed = 1;
            }
            else if (Input.GetMouseButton(0))
            {
                mov.anim.speed *= accelerate*accelerate;
            }


            // A chimeTime of 0 means no chime is waiting. Resetting it after a match stops the
            // same chime from scoring again.
            if (mov.chimeTime != 0 && Mathf.Abs(mov.chimeTime - contrMaster.mov.chimeTime) < 0.1f)
            {
                hits++;
                mov.chimeTime = 0;
                mov.dust.Play();
                contrMaster.mov.dust.Play();

                aud.PlayOneShot(bellRythm);
            }


            // An int is compared with a float, so a duration of 15 ends play on the master's 15th
            // chime.
            if (movMaster.chimes >= duration)
            {

                contrMaster.mov.EndChiming();
                mov.readyState = false;
                contrMaster.mov.readyState = false;
                Debug.Log("GONG END");
            }
        }
    }
}
