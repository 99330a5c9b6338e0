/*
 * Animates and plays sound for a seated gong figure. Starting from not ready, it waits 6 seconds,
 * swaps the skirts, shows the stick, plays the sitting sound and crossfades to the waiting pose.
 * After 3 more seconds it sets readyState. ChimeGong only starts the strike animation. GongHit
 * plays the sound, stamps chimeTime and counts the chime. EndChiming leaves the ready state and
 * delays the next readiness sequence.
 */
using UnityEngine;

/// <summary>
/// Makes sure an AudioSource exists for the GetComponent call in Start.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class GongMovement : MonoBehaviour
{
    public bool readyState;

    public bool readyTrigger;
    float milliseconds;

    public Animator anim;
    public AudioSource aud;
    public AudioClip gongSound;
    public AudioClip sitting;

    Quaternion rot;


    public GameObject stickGong;
    public GameObject skirt;
    public GameObject sitSkirt;

    public bool chime;
    public bool isChiming;
    /// <summary>
    /// The Time.time of the last GongHit. GongControl compares it between figures and resets it to
    /// 0 after a match.
    /// </summary>
    public float chimeTime;
    public int chimes;

    public ParticleSystem dust;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        aud = GetComponent<AudioSource>();

        rot = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (!readyState) {
            if (!readyTrigger)
            {
                // Counts in hundredths of a second, so 600 is 6 seconds and the 300 below is 3
                // seconds.
                milliseconds += Time.deltaTime * 100;
                if (milliseconds > 600)
                {
                    milliseconds = 0;
                    readyTrigger = true;
                    skirt.SetActive(false);
                    sitSkirt.SetActive(true);
                    stickGong.SetActive(true);

                    aud.PlayOneShot(sitting);
                    anim.CrossFadeInFixedTime("SitGongWait", 0.7f);
                }
            }
            else if (readyTrigger)
            {
                milliseconds += Time.deltaTime * 100;
                if (milliseconds > 300)
                {
                    milliseconds = 0;

                    readyState = true;
                    readyTrigger = false;
                }
            }
        }
	}

    public void ChimeGong()
    {

        anim.CrossFadeInFixedTime("SitGongOnce", 0.7f);
    }

    /// <summary>
    /// aud.Play plays the clip assigned to the AudioSource. The chime count read by the controllers
    /// goes up only here.
    /// </summary>
    public void GongHit()
    {
        Debug.Log("Chime");
        aud.Play();
        chimeTime = Time.time;
        chimes++;
    }
    
    public void EndChiming()
    {
        readyState = false;
        stickGong.SetActive(false);
        anim.CrossFadeInFixedTime("SitArmsCrossed", 0.7f);
        // A value of -10000 means the counter must climb 10600 hundredths before passing 600. That
        // puts about 106 seconds between the end and any restart of the readiness sequence.
        milliseconds = -10000;
    }
}
