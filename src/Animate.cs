/*
 * Chooses the character's animation and props each frame from two facts: whether the transform
 * moved more than a small distance since the previous frame, and whether M.state equals M.WALK or
 * M.SWEEP. Moving or not picks the walk, sweep or standing clip, while the state decides whether
 * the broom shows and whether the figure child is offset and turned for sweeping. In walk state,
 * releasing the right mouse button or left shift picks the shovel up into handL and hides the
 * container. The shovel is dropped when standing still or when sweeping starts. oldPosition is
 * refreshed at the end of each Update so the movement test has a previous position to compare.
 */
using UnityEngine;

public class Animate : MonoBehaviour
{
    // PUBLIC
    public AudioSource aud; public AudioClip[] sweep;
    private Animator animator;
    public ParticleSystem broomDust;
    private Vector3 oldPosition;
    private float speed;
    public Transform figure;
    private Vector3 rotFigure;
    public Transform broom;
    public Transform shovel; public Transform handL;
    /// <summary>
    /// holdPos and holdRot are the shovel's offset from handL and its world Euler angles while it
    /// is carried.
    /// </summary>
    public bool holding; private Vector3 holdPos, holdRot;
    public GameObject container;
    public Transform places;

    /// <summary>
    /// Tracks the clip last started, so each crossfade below runs only once per change instead of
    /// restarting the blend every frame.
    /// </summary>
    public int subState;
    private const int STANDING = 0, WALKING = 1, SWEEPING = 2;


    void Start()
    {
        rotFigure.Set(0, 20, 0);        
        animator = transform.GetComponent<Animator>();
        animator.speed = 1.0f;

        M.state = M.SWEEP;
        subState = STANDING;
        animator.CrossFadeInFixedTime("SweepStand", 0.5f);

        holding = false;
        holdPos = new Vector3(0.043f, 0f, 0.522f);
        holdRot = new Vector3(4.523f, -271.4f, -89.394f);
    }

    void Update()
    {
        // More than 0.005 units of travel since the last frame counts as moving; anything less
        // takes the standing branch.
        if (Vector3.Distance(transform.position, oldPosition) > 0.005f)
        {
            if (M.state == M.WALK)
            {
                if (subState != WALKING) { subState = WALKING; animator.speed = 1; animator.CrossFadeInFixedTime("Walk", 0.5f); }
                if (broom.gameObject.activeSelf) broom.gameObject.SetActive(false);
                figure.localPosition = Vector3.zero;
                figure.localRotation = Quaternion.identity;
                if (Input.GetMouseButtonUp(1) || Input.GetKeyUp(KeyCode.LeftShift))
                {
                    // While walking, a release does nothing if the shovel is already held; it can
                    // only be put down while standing.
                    if (holding) { }
                    else
                    {
                        holding = true;
                        shovel.SetParent(handL);
                        shovel.position = handL.position + holdPos;
                        shovel.rotation = Quaternion.Euler(holdRot);
                        container.SetActive(false);
                    }
                }
            }
            else if (M.state == M.SWEEP) {

                if (subState != SWEEPING) { subState = SWEEPING; animator.speed = 0.4f; animator.CrossFadeInFixedTime("Sweep", 0.5f); }
                if (broom.gameObject.activeSelf == false) broom.gameObject.SetActive(true);
                // Starting to sweep drops a held shovel 0.6 units ahead of the character and shows
                // the container again.
                if (holding)
                {
                    holding = false;
                    shovel.SetParent(null);
                    shovel.position = transform.position + transform.forward * 0.6f;
                    shovel.rotation = Quaternion.identity;
                    container.SetActive(true);
                }
                // Sweeping shifts the figure 0.5 units back and turns it by the 20 degree Y
                // rotation set in Start.
                figure.localPosition = -Vector3.forward * 0.5f;
                figure.localRotation = Quaternion.Euler(rotFigure);
            }
        }
        else
        {
            if (M.state == M.WALK) {
                if (subState != STANDING) { subState = STANDING; animator.speed = 1; animator.CrossFadeInFixedTime("SweepStand", 0.5f); }
                if (broom.gameObject.activeSelf) broom.gameObject.SetActive(false);
                figure.localPosition = Vector3.zero;
                figure.localRotation = Quaternion.identity;
                if (holding) {
                    // Each still frame keeps the held shovel 0.6 ahead and 0.2 up, aligned with
                    // the character.
                    shovel.position = transform.position + transform.forward * 0.6f + Vector3.up * 0.2f;
                    shovel.rotation = transform.rotation;
                }
                if (Input.GetMouseButtonUp(1) || Input.GetKeyUp(KeyCode.LeftShift))
                {
                    // Here the same release toggles: it drops a held shovel 0.6 ahead, or picks it
                    // up into the left hand.
                    if (holding) {
                        holding = false;
                        shovel.SetParent(null);
                        shovel.position = transform.position + transform.forward * 0.6f;
                        container.SetActive(true);
                    }
                    else {
                        holding = true;
                        shovel.SetParent(handL);
                        shovel.position = handL.position + holdPos;
                        shovel.rotation = Quaternion.Euler(holdRot);
                        container.SetActive(false);
                    }
                }
            }
            else {
                if (subState != STANDING) { subState = STANDING; animator.speed = 1; animator.CrossFadeInFixedTime("SweepStand", 0.5f); }
                if (broom.gameObject.activeSelf == false) broom.gameObject.SetActive(true);
                figure.localPosition = -Vector3.forward * 0.5f;
                figure.localRotation = Quaternion.Euler(rotFigure);
            }
        }
        
        // Must come after all tests so the next frame compares against this frame's position.
        oldPosition = transform.position;
    }

    public void EventSweep()
    {
        broomDust.Play();
    }
}
