/*
 * Beats the master's gong. While ready, it adds hundredths of a second and starts a chime each
 * time speed is exceeded. After each chime the interval shrinks by decriment, but only while it is
 * still above 120.
 */
using UnityEngine;

public class GongControlMaster : MonoBehaviour {

    float milliseconds;
    public float speed = 200f;
    public float decriment = 0.5f;

    public GongMovement mov;

	// Use this for initialization
	void Start () {
        mov = GetComponent<GongMovement>();
    }
	
	// Update is called once per frame
	void Update () {
        
        if (mov.readyState)
        {
            // Counts hundredths of a second, so a speed of 200 is about one chime every 2 seconds.
            // The reset to 0 drops any overshoot.
            milliseconds += Time.deltaTime * 100;
            if (milliseconds > speed)
            {
                milliseconds = 0;
                if(speed > 120f)
                    speed-=decriment;
                mov.ChimeGong();

            }
        }



    }
}
