/*
 * Drives a wandering pet through a timer-based state machine. Update counts stateTime down and,
 * when it passes zero, draws a new state at random, crossfades the matching Animator clip and sets
 * a new duration. The Rigidbody turning kinematic switches it into a carried branch, and turning
 * dynamic again sends it running on a random heading. Walking, prowling, running and turning only
 * move it while a collision reports it grounded. The collision callbacks also steer it away from
 * layer 10 obstacles and mark contact with layer 9, which is checked after pooping.
 */
using UnityEngine;

public class TGDharmaKit : MonoBehaviour
{
    /// <summary>
    /// Forward speed in units per second for walking and prowling. Running uses five times this
    /// (0.75 at the default), and turning uses 100 times it as degrees per second (15).
    /// </summary>
    public float force = 0.15f;
    public AudioSource aud;
    public Animator anim;
    /// <summary>
    /// oldState keeps the last randomly chosen state, so the next pick can follow pooping with
    /// digging.
    /// </summary>
    public int state; public int oldState;
    public float stateTime;
    /// <summary>
    /// Any non-zero value enables turning while moving. Only an exact 1 turns positively; any other
    /// non-zero value turns the other way. Homing replaces both.
    /// </summary>
    public float rotateTime;
    public bool grounded;
    /// <summary>
    /// Set while touching an object on layer 9 and cleared on any collision exit.
    /// </summary>
    public bool wc;
    public bool carried;
    public Transform home;
    /// <summary>
    /// True while a ROTATE pick is steering back toward home; every new pick clears it.
    /// </summary>
    public bool homing;
    Rigidbody rigid;
    public Transform ass; public Transform poop;

    /// <summary>
    /// The state codes are compared with the integer drawn in Update, so their numbers matter. IDLE
    /// has no initializer and defaults to 0. The draw yields only 0 to 15, with 15 replaced by
    /// ROTATE, so ATTACK and RUN come only from being carried and released.
    /// </summary>
    public int IDLE;
    public int SLEEPING = 1; public int LAYING = 2; public int SIT = 3; public int WALK = 4; public int SHAKE = 5; public int ROTATE = 6; public int LOOKL = 7; public int LOOKR = 8;
    public int PEE = 9; public int POOP = 10; public int PROWL = 11; public int SAD = 12; public int SNARL = 13; public int DIG = 14;
    public int ATTACK = 15; public int RUN = 16;

    void Start()
    {
        aud = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        anim.Play("Idle");
        state = IDLE;
        // Integer Random.Range excludes the upper bound, so the first pick always comes after 1
        // second.
        stateTime = Random.Range(1, 2);
        rigid = GetComponent<Rigidbody>();
        transform.position = new Vector3(Random.Range(-2f, 2f), 0, -0.36f);
    }

    void Update()
    {
        stateTime -= 1 * Time.deltaTime;
        if (!carried)
        {
            // A kinematic body while not yet carried marks the start of being carried. The pet
            // reacts with Attack or Shake (5 to 9 out of 0 to 9, so half the time each) for 2
            // seconds.
            if (rigid.isKinematic)
            {
                carried = true;
                state = ATTACK;
                if (Random.Range(0, 10) > 4)
                {
                    anim.CrossFadeInFixedTime("Attack", 0.5f);
                }
                else
                {
                    anim.CrossFadeInFixedTime("Shake", 0.5f);
                }
                stateTime = 2;
            }
            else
            {
                if (stateTime < 0)
                {
                    // Clears turn and homing state so nothing from the previous state carries into
                    // the new one.
                    homing = false; rotateTime = 0;
                    // Default duration is 2 to 8 seconds; several branches below override it.
                    stateTime = Random.Range(2, 9);
                    state = Random.Range(0, 16);
                    // The draw gives 0 to 15, so mapping 15 to ROTATE gives turning two chances in
                    // sixteen.
                    if (state > 14) state = ROTATE;
                    // Pooping while touching layer 9 is always followed by one second of digging.
                    // Digging plays the walk clip but is not in the movement list, so the pet
                    // stays put.
                    if (oldState == POOP && wc)
                    {
                        state = DIG;
                        anim.CrossFadeInFixedTime("Walk", 0.5f);
                        stateTime = 1;
                    }
                    else if (state == IDLE)
                    {
                        anim.CrossFadeInFixedTime("Idle", 0.5f);
                    }
                    else if (state == SLEEPING)
                    {
                        anim.CrossFadeInFixedTime("Sleep", 0.5f);
                        stateTime = Random.Range(7, 15);
                    }
                    else if (state == LAYING)
                    {
                        anim.CrossFadeInFixedTime("Laying", 0.5f);
                    }
                    else if (state == SIT)
                    {
                        anim.CrossFadeInFixedTime("Sit", 0.5f);
                    }
                    else if (state == WALK)
                    {
                        anim.CrossFadeInFixedTime("Walk", 0.5f);
                        stateTime = Random.Range(2, 12);
                        // Only 8 or 9 out of 0 to 9 pass, so about one walk in five also turns.
                        // Since stateTime is 2 to 11 here, rotateTime is never 1 and the turn goes
                        // negative.
                        if (Random.Range(0, 10) > 7)
                        {
                            rotateTime = stateTime;
                        }
                    }
                    else if (state == SHAKE)
                    {
                        anim.CrossFadeInFixedTime("Shake", 0.5f);
                        stateTime = Random.Range(0.5f, 1f);
                    }
                    else if (state == ROTATE)
                    {
                        // More than 3 units from home starts homing on a 200-second timer, which
                        // the heading check in the movement block cuts short.
                        if (Vector3.Distance(transform.position, home.position) > 3)
                        {
                            homing = true;
                            rotateTime = stateTime = 200;
                        }
                        else
                        {
                            // A random value within plus or minus half the duration. It is only
                            // tested for being non-zero and for equalling 1, so this almost always
                            // turns negatively.
                            rotateTime = Random.Range(-stateTime * 0.5f, stateTime * 0.5f);
                        }
                        anim.CrossFadeInFixedTime("Walk", 0.5f);
                    }
                    else if (state == LOOKL)
                    {
                        anim.CrossFadeInFixedTime("Look Left", 0.5f);
                    }
                    else if (state == LOOKR)
                    {
                        anim.CrossFadeInFixedTime("Look Right", 0.5f);
                    }
                    else if (state == PEE)
                    {
                        anim.CrossFadeInFixedTime("Peeing", 0.5f);
                    }
                    else if (state == POOP)
                    {
                        anim.CrossFadeInFixedTime("Pooping", 0.5f);
                    }
                    else if (state == PROWL)
                    {
                        anim.CrossFadeInFixedTime("Prowl", 0.5f);
                    }
                    else if (state == SAD)
                    {
                        anim.CrossFadeInFixedTime("Sad", 0.5f);
                    }
                    else if (state == SNARL)
                    {
                        anim.CrossFadeInFixedTime("Snarl", 0.5f);
                        // Snarl lasts only 0.4 seconds before the next pick.
                        stateTime = 0.4f;
                    }
                    oldState = state;
                }
            }
        }
        else if (carried)
        {
            // While in ATTACK the rotation is reset upright every frame. After the 2 seconds it
            // settles into LAYING or SIT and stays carried.
            if (state == ATTACK)
            {
                transform.rotation = Quaternion.identity;
                if (stateTime < 0)
                {
                    if (Random.Range(0, 10) > 4)
                    {
                        state = LAYING;
                        anim.CrossFadeInFixedTime("Laying", 0.5f);
                    }
                    else
                    {
                        state = SIT;
                        anim.CrossFadeInFixedTime("Sit", 0.5f);
                    }

                }
            }
            // On release it runs at five times force for 1 to 5 seconds on a random yaw of 0 to
            // 358 degrees. The next random pick happens when this timer runs out.
            if (!rigid.isKinematic)
            {
                carried = false; state = RUN;
                anim.CrossFadeInFixedTime("Run", 0.5f);
                stateTime = Random.Range(1, 6);
                transform.rotation = Quaternion.identity;
                transform.Rotate(0, Random.Range(0, 359), 0);
            }
        }

        // Movement needs grounded, which only a collision stay sets. ROTATE turns in place because
        // only walk, prowl and run translate.
        if (grounded)
        {

            if (state == ROTATE || state == WALK || state == PROWL || state == RUN)
            {
                if (state == WALK || state == PROWL)
                {
                    transform.Translate(0, 0, force * Time.deltaTime);
                }
                else if (state == RUN)
                {
                    transform.Translate(0, 0, force * 5 * Time.deltaTime);
                }
                if (rotateTime != 0)
                {
                    if (homing)
                    {
                        // Homing turns the pet a little each frame. It ends the state once the
                        // forward axis points within about 25 degrees of the direction to home
                        // (dot above 0.9), which forces a new pick next frame.
                        Vector3 newDir = Vector3.RotateTowards(transform.rotation.eulerAngles, home.rotation.eulerAngles, 1f * Time.deltaTime, 0);
                        transform.Rotate(0, (newDir.y - transform.rotation.y) * Time.deltaTime, 0);

                        Vector3 heading = (home.position - transform.position).normalized;
                        float dot = Vector3.Dot(heading, transform.forward);
                        if (dot > 0.9)
                        {
                            stateTime = -1f;
                            rotateTime = 0;
                        }

                    }
                    else if (rotateTime == 1)
                    {
                        transform.Rotate(0, force * 100 * Time.deltaTime, 0);
                    }
                    else
                    {
                        transform.Rotate(0, -force * 100 * Time.deltaTime, 0);
                    }
                }

            }
        }
        // Clamps height to y = 0 so the pet never sinks below the plane, keeping x and z.
        if (transform.position.y < 0)
        {
            Vector3 v;
            v.x = transform.position.x;
            v.y = 0;
            v.z = transform.position.z;
            transform.position = v;
        }

    }

    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.layer == 10)
        {
            // Hitting layer 10 steps the pet back five walking-frame steps and starts a 7 to 12
            // second ROTATE. rotateTime is 1 or 2, so the turn goes either way with equal chance.
            transform.Translate(0, 0, -5 * force * Time.deltaTime);
            Debug.Log("with Obstacle");
            stateTime = Random.Range(7, 13);
            rotateTime = Random.Range(1, 3);
            state = ROTATE;
            anim.CrossFadeInFixedTime("Walk", 0.5f);
        }
    }
    private void OnCollisionStay(Collision coll)
    {
        // Any ongoing contact counts as ground. Every exit clears both flags, so they hold only
        // while Stay keeps reporting.
        grounded = true;
        if (coll.gameObject.layer == 9)
        {
            wc = true;
        }
    }

    private void OnCollisionExit()
    {
        grounded = false;
        wc = false;
    }
}
