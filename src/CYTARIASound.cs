using UnityEngine;

/// <summary>
/// Ambient player: picks a random day clip whenever nothing is playing, so clips follow each other
/// without end.
/// </summary>
public class CYTARIASound : MonoBehaviour {

    public AudioClip[] day;
    public AudioSource aud;

	// Use this for initialization
	void Start ()
    {
        aud = GetComponent<AudioSource>();
        aud.volume = 0.5f;
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(!aud.isPlaying)
        {
            aud.clip=day[Random.Range(0, day.Length)];
            aud.Play();
        }
	}
}
