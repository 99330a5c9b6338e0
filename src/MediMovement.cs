/*
 * Walks the character to its seat and sits it down, then releases the meditation. The state field
 * steps from 0 to 3: walk and turn until facing the seat, play a greeting for 4 seconds, then a
 * sit clip for 4 more with the skirt objects swapped. After that, readyState and MedM.ready become
 * true. Nothing happens until readyTrigger is set, which MediControl does in its Start.
 */
using UnityEngine;

public class MediMovement : MonoBehaviour
{
    // PUBLIC
    public Transform figure;
    public bool readyState, readyTrigger;
    /// <summary>
    /// Grows by 100 per second, so each threshold of 400 is reached after 4 seconds.
    /// </summary>
    private float milliseconds;
    public Animator anim;
    public AudioSource aud; public AudioClip sitting;
    public int state;
    public Transform seat;
    public GameObject[] skirt;

    void Start()
    {
        aud = GetComponent<AudioSource>();
    }

    void Update()
    {
        figure.localPosition = Vector3.zero;
        figure.localRotation = Quaternion.identity;

        if (readyState == false)
        {
            if (readyTrigger == true)
            {
                if (state == 0) {
                    anim.PlayInFixedTime("Walk");
                    var direction = transform.position - seat.position;

                    if (direction.magnitude > 0.02f)
                    {
                        // A negative step turns forward away from the seat-to-character vector, so
                        // the character faces the seat and walks toward it at 0.7 units per
                        // second.
                        Vector3 turningPath = Vector3.RotateTowards(transform.forward, direction, -0.95f * Time.deltaTime, 0);
                        transform.rotation = Quaternion.LookRotation(turningPath);
                        transform.Translate(0, 0, 0.7f * Time.deltaTime);
                    }
                    else
                    {   
                        Vector3 turningSeat = Vector3.RotateTowards(transform.forward, seat.forward, 2 * Time.deltaTime, 0);
                        transform.rotation = Quaternion.LookRotation(turningSeat);
                        if (Mathf.Abs(Quaternion.Angle(transform.rotation, seat.rotation)) < 0.3f)
                        {
                            state = 1; aud.PlayOneShot(sitting);
                        }
                    }

                }
                else if (state == 1) { anim.speed = 0.7f; anim.PlayInFixedTime("StandGreet"); milliseconds += Time.deltaTime * 100; if (milliseconds > 400) { state = 2; milliseconds = 0; } }
                else if (state == 2) { anim.speed = 1f; anim.CrossFadeInFixedTime("SitMedi", 0.2f); skirt[0].SetActive(false); skirt[1].SetActive(true); milliseconds += Time.deltaTime * 100; if (milliseconds > 400) { state = 3; milliseconds = 0; anim.speed = 1f; readyState = true; MedM.ready = true; } }
            }
        }
        else
        {
            
        }
    }
}
