/*
 * Drives the monk each frame. A countdown in stateTime times every pose. A stand/sit transition
 * runs whenever standTransition differs from standing. Otherwise the monk plays an action another
 * script requested (by setting state and changeState), or picks a random idle pose once the
 * countdown runs out. While an action runs, inAction blocks new requests; when its time ends, the
 * props are hidden and TGStats redraws. MoveControl turns the body and sways the figure,
 * EyesHandle blinks, and all sounds go through the one AudioSource.
 */
using UnityEngine;

public class TGAnim : MonoBehaviour {
    public AudioSource aud;
    public AudioClip[] sweep;
    public AudioClip gongSound;
    public AudioClip[] hi;
    public AudioClip[] kuddleYes;
    public AudioClip[] kuddleNo;
    public AudioClip[] eatSound;
    public AudioClip[] noSound;

    public Animator anim;
    public Transform figure;
    public Transform monkFigure;
    public GameObject tantien;
    public TGAnimEvents animEvents;

    public TGStats tGStats;

    /// <summary>
    /// state holds either an idle pose code or an action code, and the two sets overlap
    /// (STANDBREATH, SITARMSCROSSED and EAT are all 0), so a value only has meaning together with
    /// standing and inAction.
    /// </summary>
    public int state = 0;
    public const int EAT = 0;
    public const int MEDI = 1;
    public const int SWEEP = 2;
    public const int KUDDLE = 20;
    public const int KUDDLENO = 21;
    public const int SAYHI = 22;

    public const int STANDBREATH = 0;
    public const int STANDHANDSCROSSED = 1;
    public const int STANDLOOKR = 2;
    public const int STANDLOOKL = 3;
    public const int STANDARMSCROSSED = 4;
    public const int STANDWALK = 5;
    public const int STANDHOLD = 6;
    public const int STANDLOOK = 10;
    public const int SITARMSCROSSED = 0;
    public const int SITLOOKR = 1;
    public const int SITLOOKL = 2;
    public const int SITLOOKNOD = 3;
    public const int SITLOOK = 10;
    public const int SITNO = 11;
    public const int SITNOEAT = 12;

    public const int NO = 30;
    /// <summary>
    /// stateTime is reduced by Time.deltaTime at the end of every Update; oldStateTime parks it
    /// while a stand/sit transition plays.
    /// </summary>
    public float stateTime;
    public float oldStateTime;

    public TGDharmaKit tGDharmaKit;
    public GameObject[] skirt;
    public GameObject stick;
    public GameObject stickGong;
    public GameObject gong;
    public GameObject box;
    public GameObject eatStickU;
    public GameObject eatStickD;

    public float transitionTime = 1;
    public Transform home;

    private Vector3 pos;
    private Quaternion dir;

    /// <summary>
    /// changeState is the request flag set after choosing state; inAction stays true from when the
    /// request is taken until that action's countdown runs out.
    /// </summary>
    public bool changeState = false;
    public bool inAction = false;


    /// <summary>
    /// standing is the current posture and standTransition the requested one; inTransit is true
    /// during the one-second stand-up or sit-down clip.
    /// </summary>
    public bool inTransit;
    public bool standing;
    public bool standTransition;

    public bool transition;

    void Start() {
        aud = GetComponent<AudioSource>();
        pos = monkFigure.position;
        dir = monkFigure.rotation;
        standing = standTransition = true;
        stateTime = 4;
    }

    void Update() {
        MoveControl();
        // This check comes before the action branch, and setting inTransit makes that branch wait.
        // So a button that requests a new posture and an action gets the stand-up or sit-down clip
        // first and the action after it.
        if (standing != standTransition && !inTransit) {
            inTransit = true;
            // The pending countdown is parked and the clip gets exactly one second.
            oldStateTime = stateTime;
            stateTime = 1;
            anim.speed = 1;
            if (standTransition) {
                anim.Play("StandUp");
                skirt[0].SetActive(true);
                skirt[1].SetActive(false);
            }
            else if (!standTransition) {
                anim.Play("SitDown");
                skirt[1].SetActive(true);
                skirt[0].SetActive(false);
            }
            // sweep[4] is the transition sound, so sweep needs at least five clips.
            if (MTG.sound) {
                aud.clip = sweep[4];
                aud.Play();
            }
        }
        else if (inTransit && stateTime <= 0) {

            standing = standTransition;
            stateTime = oldStateTime;
            inTransit = false;
        }
        if (!changeState && !inTransit) {
            // Idle selection when the countdown expires; the pose lasts 4 to 9 whole seconds
            // because the int Random.Range excludes 10.
            if (stateTime < 0) {
                anim.speed = 1;
                MTG.rotate = false;
                stateTime = Random.Range(4, 10);
                // Arriving here with inAction set means the action's time ran out, so it ends now
                // and the stats are redrawn.
                if (inAction) {
                    inAction = false;
                    tGStats.UpdateStats();
                }
                if (standing) {
                    // Draws 0 to 7: values 0 to 4 are kept as that pose, while 5 to 7 become a
                    // walk or a breath.
                    state = Random.Range(0, 8);
                    if (state > STANDARMSCROSSED) {
                        // Karma plus chi decides. With the sum below 200 the walk is always taken,
                        // and with 400 about half the time, so a higher sum makes walking rarer.
                        if (Random.Range(0, MTG.stats[MTG.KARMA] + MTG.stats[MTG.CHI]) < 200) {
                            state = STANDWALK;
                            MTG.rotate = true;
                        }
                        else {
                            state = STANDBREATH;
                        }
                    }

                }
                else if (!standing) {
                    // Draws 0 to 7 and folds 4 to 7 into arms crossed, so that pose comes up 5
                    // times in 8 and each other sitting pose 1 in 8.
                    state = Random.Range(0, 8);
                    if (state > SITLOOKNOD) {
                        state = SITARMSCROSSED;
                    }
                }

                if (standing) {
                    if (state == STANDBREATH) {
                        anim.CrossFadeInFixedTime("StandBreath", transitionTime);
                    }
                    else if (state == STANDLOOK) {
                        anim.CrossFadeInFixedTime("StandLookRL", transitionTime);
                    }

                    else if (state == STANDHANDSCROSSED) {
                        anim.CrossFadeInFixedTime("StandHandsCrossed", transitionTime);
                    }

                    else if (state == STANDLOOKR) {
                        anim.CrossFadeInFixedTime("StandLookRight", transitionTime);
                        stateTime = 6;

                    }
                    else if (state == STANDLOOKL) {
                        anim.CrossFadeInFixedTime("StandLookLeft", transitionTime);
                        stateTime = 6;
                    }
                    else if (state == STANDARMSCROSSED) {
                        anim.CrossFadeInFixedTime("StandArmsCrossed", transitionTime);
                    }
                    else if (state == STANDHOLD) {
                        anim.CrossFadeInFixedTime("StandHold", transitionTime);
                    }
                    else if (state == STANDWALK) {
                        anim.CrossFadeInFixedTime("Walk", transitionTime);
                        // Walking slows as chi rises: chi 200 gives speed 0.8, and chi 700 freezes
                        // the clip.
                        anim.speed = (700 - MTG.stats[MTG.CHI]) * 0.0016f;
                    }

                }
                else if (!standing) {
                    if (state == SITARMSCROSSED) {
                        anim.CrossFadeInFixedTime("SitArmsCrossed", transitionTime);
                    }
                    else if (state == SITLOOKR) {
                        anim.CrossFadeInFixedTime("SitLookRight", transitionTime);
                        stateTime = 6;
                    }
                    else if (state == SITLOOKL) {
                        anim.CrossFadeInFixedTime("SitLookLeft", transitionTime);
                        stateTime = 6;
                    }
                    else if (state == SITLOOKNOD) {
                        anim.CrossFadeInFixedTime("SitLookNod", transitionTime);
                        stateTime = 6;
                    }
                    else if (state == SITLOOK) {
                        anim.CrossFadeInFixedTime("SitLookRL", transitionTime);
                    }
                }
                // Action props are hidden on every idle pick, so an action's box, sticks, gong or
                // tantien stay visible exactly as long as its countdown.
                box.SetActive(false);
                eatStickU.SetActive(false);
                eatStickD.SetActive(false);
                stick.SetActive(false);
                stickGong.SetActive(false);
                gong.SetActive(false);
                tantien.SetActive(false);
            }
        }
        else if (changeState && !inTransit) {
            // Taking the request clears the flag so it runs once and sets inAction to block
            // further requests. The sway stops and the figure faces front before the action clip
            // starts.
            changeState = false;
            inAction = true;
            MTG.rotate = false;
            figure.rotation = zeroRot;
            if (standing) {
                // Sweeping sends the animal running for 1 to 2 seconds and turns the sway back on,
                // with the wider 50 degree limit in MoveControl.
                if (state == SWEEP) {
                    stateTime = 5;
                    anim.Play("Sweep");
                    tGDharmaKit.state = tGDharmaKit.RUN;
                    tGDharmaKit.anim.CrossFadeInFixedTime("Run", 0.5f);
                    tGDharmaKit.stateTime = Random.Range(1f, 2f);
                    stick.SetActive(true);
                    MTG.rotate = true;
                }
                else if (state == KUDDLE) {
                    // The kuddle states start with half a second; Kuddle keeps resetting this to
                    // 0.5 while stroking continues, so they end half a second after it stops.
                    stateTime = 0.5f;
                    anim.CrossFadeInFixedTime("StandKuddle", transitionTime);
                }
                else if (state == KUDDLENO) {
                    stateTime = 0.5f;
                    anim.CrossFadeInFixedTime("StandNoKuddle", transitionTime);
                }
                else if (state == SAYHI) {
                    anim.CrossFadeInFixedTime("StandGreet", transitionTime);
                    stateTime = 4;
                    if (MTG.sound) {
                        // The int Random.Range picks index 0, 1 or 2, so hi needs at least three
                        // clips.
                        aud.clip = hi[Random.Range(0, 3)];
                        aud.Play();
                    }
                }
                else if (state == NO) {
                    anim.CrossFadeInFixedTime("StandNo", transitionTime);
                    stateTime = 2;
                    if (MTG.sound) {
                        aud.clip = noSound[0];
                        aud.Play();
                    }
                }
            }
            else if (!standing) {
                if (state == EAT) {
                    stateTime = 5;
                    anim.CrossFadeInFixedTime("SitEat", transitionTime);
                    box.SetActive(true);
                    eatStickU.SetActive(true);
                    eatStickD.SetActive(true);
                }
                else if (state == MEDI) {
                    stateTime = 5;
                    tantien.SetActive(true);
                    // Draws 0 to 9: 3 to 9 (7 in 10) meditate, while 0 to 2 (3 in 10) strike the
                    // gong, with stick and gong shown.
                    if (Random.Range(0, 10) > 2) {
                        anim.CrossFadeInFixedTime("SitMedi", transitionTime);
                    }
                    else {
                        anim.CrossFadeInFixedTime("SitGong", transitionTime);
                        stickGong.SetActive(true);
                        gong.SetActive(true);
                    }
                }
                else if (state == KUDDLE) {
                    stateTime = 0.5f;
                    anim.CrossFadeInFixedTime("SitLookUp", transitionTime);
                }
                else if (state == KUDDLENO) {
                    stateTime = 0.5f;
                    anim.CrossFadeInFixedTime("SitNoKuddle", transitionTime);
                }
                else if (state == SAYHI) {
                    anim.CrossFadeInFixedTime("SitLookDown", transitionTime);
                    stateTime = 3;
                    if (MTG.sound) {
                        aud.clip = hi[Random.Range(0, 3)];
                        aud.Play();
                    }
                }
                else if (state == NO) {
                    anim.CrossFadeInFixedTime("SitNo", transitionTime);
                    stateTime = 2;
                    if (MTG.sound) {
                        aud.clip = noSound[0];
                        aud.Play();
                    }
                }
                else if (state == SITNOEAT) {
                    // Shows the food props like EAT but runs seven seconds with the refusal sound.
                    anim.CrossFadeInFixedTime("SitNoEat", transitionTime);
                    stateTime = 7;
                    box.SetActive(true);
                    eatStickU.SetActive(true);
                    eatStickD.SetActive(true);
                    if (MTG.sound) {
                        aud.clip = noSound[0];
                        aud.Play();
                    }
                }
            }
        }
        // Kuddle runs before the mouse position is saved, so it compares the pointer with where it
        // was on the previous frame.
        Kuddle();
        stateTime = stateTime - Time.deltaTime;
        EyesHandle();
        mouse[0] = Input.mousePosition.x;
        mouse[1] = Input.mousePosition.y;
    }

    public Material eyesOpen;
    public Material eyesClosed;

    public bool eyeLids = false;
    public float eyeTime;
    public float eyeBlinkTime = 3;
    public Transform eyes;
    /// <summary>
    /// Blinks by swapping the eye material: closed for 0.2 seconds, then open for eyeBlinkTime plus
    /// 0 to 3 seconds. eyeTime starts at 0, so the first frame closes the eyes.
    /// </summary>
    public void EyesHandle() {
        if (eyeTime <= 0) {
            if (!eyeLids) {
                eyeLids = true;
                eyeTime = 0.2f;
                eyes.GetComponent<Renderer>().material = eyesClosed;
            }
            else if (eyeLids) {
                eyeLids = false;
                eyeTime = eyeBlinkTime + Random.Range(0f, 3f);
                eyes.GetComponent<Renderer>().material = eyesOpen;
            }
        }
        eyeTime -= Time.deltaTime;

    }
    private float[] mouse = new float[2];
    private Ray uniRay;
    private RaycastHit hit;
    /// <summary>
    /// kuddling measures recent stroking. It falls by one per second and rises by two per second
    /// while the pointer moves over the monk, a net gain of one per second.
    /// </summary>
    private float kuddling = 0;
    /// <summary>
    /// Casts a ray from the main camera through the pointer. It reacts only when the pointer moved
    /// since the last frame (sum of x and y change in pixels above a small threshold) over a
    /// collider tagged Player or Animal.
    /// </summary>
    public void Kuddle() {

        if (kuddling > 0) {
            kuddling -= Time.deltaTime;
            if (state != KUDDLE || state != KUDDLENO) {
                Debug.Log("kuddle time: " + kuddling);
            }
        }
        uniRay = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        if (Physics.Raycast(uniRay, out hit)) {
            if (hit.transform.tag == "Player") {
                if (Mathf.Abs(mouse[0] - Input.mousePosition.x) + Mathf.Abs(mouse[1] - Input.mousePosition.y) > 0.03f) {
                    kuddling += 2 * Time.deltaTime;
                    if (MTG.sound && !aud.isPlaying && state != KUDDLE && state != KUDDLENO) {
                        aud.clip = kuddleYes[Random.Range(1, 2)];
                        aud.Play();
                    }
                    // After about a tenth of a second of stroking, a kuddle starts if no action
                    // runs. The kuddle stat, floored at 0, decides acceptance (below 30) or
                    // refusal.
                    if (kuddling > 0.1f) {
                        if (!inAction) {
                            changeState = true;
                            if (MTG.stats[MTG.KUDDLE] < 0) MTG.stats[MTG.KUDDLE] = 0;
                            if (MTG.stats[MTG.KUDDLE] < 30) {
                                state = KUDDLE;
                            }
                            else {
                                state = KUDDLENO;
                            }
                        }
                        else if (inAction) {
                            // While a kuddle plays, stroking keeps it alive and adds elapsed
                            // seconds to the kuddle stat, so after roughly 30 seconds of accepted
                            // stroking, later kuddles become refusals.
                            if (state == KUDDLE || state == KUDDLENO) {
                                stateTime = 0.5f;
                                MTG.stats[MTG.KUDDLE] += Time.deltaTime;
                                if (state == KUDDLE) {
                                    if (MTG.sound && !aud.isPlaying) {
                                        aud.clip = kuddleYes[2];
                                        aud.Play();
                                    }
                                    // kuddling resets from 3 to 0.5, which at the net gain of one
                                    // per second changes karma by 30 about every 2.5 seconds of
                                    // continuous stroking: up when accepted, down when refused.
                                    if (kuddling > 3) {
                                        kuddling = 0.5f;
                                        MTG.stats[MTG.KARMA] += 30;
                                        tGStats.UpdateStats();
                                    }
                                }
                                else if (state == KUDDLENO) {
                                    if (MTG.sound && !aud.isPlaying) {
                                        aud.clip = kuddleNo[0];
                                        aud.Play();
                                    }
                                    if (kuddling > 3) {
                                        kuddling = 0.5f;
                                        MTG.stats[MTG.KARMA] -= 30;
                                        tGStats.UpdateStats();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (hit.transform.tag == "Animal") {

                // The animal reacts only to pointer movement while it is neither shaking nor
                // running.
                if (Mathf.Abs(mouse[0] - Input.mousePosition.x) + Mathf.Abs(mouse[1] - Input.mousePosition.y) > 0.05f && tGDharmaKit.state != tGDharmaKit.SHAKE && tGDharmaKit.state != tGDharmaKit.RUN) {
                    if (Random.Range(0, 10) > 6 && MTG.sound) {
                        tGDharmaKit.aud.Play();
                    }
                    // Draws 0 to 99: 97 in 100 run home for 1 to 5 whole seconds, and the rest
                    // shake for half to one second.
                    if (Random.Range(0, 100) > 2) {
                        tGDharmaKit.state = tGDharmaKit.RUN;
                        tGDharmaKit.anim.CrossFadeInFixedTime("Run", 0.5f);
                        tGDharmaKit.stateTime = Random.Range(1, 6);
                        tGDharmaKit.homing = true;
                    }
                    else {
                        tGDharmaKit.state = tGDharmaKit.SHAKE;
                        tGDharmaKit.anim.CrossFadeInFixedTime("Shake", 0.5f);
                        tGDharmaKit.stateTime = Random.Range(0.5f, 1);
                    }
                }

            }


        }
    }

    private int rotDir = 1;
    private Quaternion zeroRot = Quaternion.identity;
    private float rotCorrection = 30;
    /// <summary>
    /// Outside walking and sweeping the body eases back to facing forward; while MTG.rotate is set
    /// the figure sways between rotCorrection degrees right and 330 degrees.
    /// </summary>
    public void MoveControl() {
        // The body transform turns back toward world forward at up to one radian per second while
        // state is neither STANDWALK nor SWEEP; SWEEP shares its value 2 with StandLookRight and
        // SitLookLeft.
        if (state != STANDWALK && state != SWEEP && Mathf.Abs(Quaternion.Angle(transform.rotation, Quaternion.identity)) > 0.2f) {
            Vector3 newDir = Vector3.RotateTowards(transform.forward, Vector3.forward, Time.deltaTime, 0.0f);
            transform.rotation = Quaternion.LookRotation(newDir);
        }
        if (MTG.rotate) {
            if (state == SWEEP) {
                rotCorrection = 50;
            }
            else {
                rotCorrection = 30;
            }
            // The step is per frame, not per second. With chi 200 it is about +0.81 degrees going
            // right and -0.79 going left, because the 0.01 is added in both directions.
            figure.Rotate(0.0f, 0.01f + (700 - MTG.stats[MTG.CHI]) * 0.0016f * rotDir, 0.0f);
            // eulerAngles.y runs from 0 to 360, so left of front reads as 180 to 360; splitting at
            // 180 tells the two sides apart.
            if (figure.rotation.eulerAngles.y < 180f) {
                if (figure.rotation.eulerAngles.y > rotCorrection && rotDir == 1) {
                    rotDir = -1;
                }
            }
            else if (figure.rotation.eulerAngles.y >= 180f) {
                if (figure.rotation.eulerAngles.y < 330f && rotDir == -1) {
                    rotDir = 1;
                }
            }
        }
    }
}
