/*
 * Turns left shift, up arrow or left mouse presses into the shared MedM.isPressed flag and handles
 * breath-count resets. A reset needs more than one counted breath. Landing exactly on countTo adds
 * a correct reset with a shockwave and a sound, and any reset clears the count.
 */
using UnityEngine.UI;
using UnityEngine;

public class Controller : MonoBehaviour
{
    // PUBLIC
    public Text count;
    public ParticleSystem shockwave;
    public AudioClip andAgain; public AudioSource aud; 

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!MedM.ready) return;

        if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetMouseButtonDown(0))
            MedM.isPressed = true;
        else if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.UpArrow) || Input.GetMouseButtonUp(0))
            MedM.isPressed = false;

        // ACTION RESET BREATH COUNTER
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.DownArrow) || Input.GetMouseButtonDown(1))
        {
            // The held-key checks repeat each frame, but after the first reset breathcount is 0,
            // so later frames skip this block.
            if (MedM.breathcount > 1)
            {
                count.text = MedM.breathcount.ToString();
                if (MedM.breathcount == MediLevels.countTo)
                {
                    MedM.countcorrect++; shockwave.Play(); aud.PlayOneShot(andAgain);
                }
                MedM.breathcount = 0; count.text = string.Empty; count.color = Color.blue;
            }
        }
    }


}
