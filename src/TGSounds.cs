/*
 * Keeps ambient audio going: whenever its AudioSource falls silent and sound is on, it plays a
 * random clip from the set for the current hour.
 */
using System;
using UnityEngine;


public class TGSounds : MonoBehaviour
{
    public AudioClip[] morning;
    public AudioClip[] day;
    public AudioClip[] night;
    public AudioClip blow;
    public AudioSource aud;
    // Start is called before the first frame update
    void Start()
    {
        aud = GetComponent<AudioSource>();
        aud.volume = 0.5f;           

    }

    // Update is called once per frame
    void Update()
    {


        if (!aud.isPlaying && MTG.sound)
        {
            DateTime now = DateTime.Now;
            // Morning is 05:00–06:59, day is 07:00–22:59 and night is the rest. Integer
            // Random.Range excludes Length, so any clip in the array can play.
            if (now.Hour > 4 && now.Hour < 7)
            {
                aud.clip = morning[UnityEngine.Random.Range(0, morning.Length)];
                aud.Play();
                Debug.Log(aud.clip.ToString());
            }
            else if (now.Hour >= 7 && now.Hour < 23)
            {
                aud.clip = day[UnityEngine.Random.Range(0, day.Length)];
                aud.Play();
            }
            else
            {
                aud.clip = night[UnityEngine.Random.Range(0, night.Length)];
                aud.Play();
            }
        }

    }
}
