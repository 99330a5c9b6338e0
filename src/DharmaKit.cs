/*
 * Drives a wandering animal as a timed state machine: Update counts stateTime down and, when it
 * runs out, picks a random behaviour, plays its animation and sets how long it lasts. A kinematic
 * Rigidbody is read as being picked up, which switches to a carried branch until the body turns
 * dynamic again. Collision callbacks set grounded, wc and obstacle turns, which Update reads; it
 * only moves the body while grounded.
 */
using UnityEngine;

public class DharmaKit : MonoBehaviour {

	private Animator anim;
	/// <summary>
	/// Codes for state; the random pick in Update draws 0 to 15, so RUN is only reached by being
	/// put down.
	/// </summary>
	private const int   IDLE = 0,    SLEEPING = 1,  LAYING = 2,  SIT = 3,     WALK = 4, 
						SHAKE = 5,   ROTATE = 6,    LOOKL = 7,   LOOKR = 8,   PEE = 9, 
						POOP = 10,   PROWL = 11,    SAD = 12,    SNARL = 13,  DIG = 14,
						ATTACK = 15, RUN = 16;

	public int state;
	public int oldState;
	public float stateTime;
	/// <summary>
	/// Turn control: 0 means no turning, exactly 1 turns one way at force * 100 degrees per second
	/// (15 with the default force), any other value turns the other way.
	/// </summary>
	public float rotateTime;
	public float force = 0.15f;
	public bool grounded = false;
	public bool wc = false;
	public bool carried;
	public Transform home;
	public bool homing = false;
	private Rigidbody rigid;
	public Transform ass;
	public Transform poop;


	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator>();
		anim.Play ("Idle");
		state = IDLE;
		// The integer overload of Random.Range excludes its maximum, so the first idle lasts 1
		// second.
		stateTime = Random.Range (1, 2);

		rigid = GetComponent<Rigidbody>();

	}
	
	// Update is called once per frame
	void Update () {

		stateTime -= 1.0f * Time.deltaTime;

		if(!carried) {

			// A kinematic body is taken as being picked up; Figure makes an Animal-tagged body
			// kinematic when it carries it.
			if(rigid.isKinematic) {

				carried = true;
				state = ATTACK;
				// Range(0, 10) > 4 holds for 5 of its 10 values, an even split between the two
				// animations.
				if(Random.Range(0, 10) > 4) anim.CrossFadeInFixedTime("Attack", 0.5f);
				else anim.CrossFadeInFixedTime("Shake", 0.5f);
				stateTime = 2.0f;

			} else {

				if(stateTime < 0.0f) {
					
					homing		= false;
					rotateTime	= 0;
					stateTime 	= Random.Range (2, 9);
					// Values 0 to 15; 15 is ATTACK, which the next line turns into ROTATE, so
					// ROTATE comes up twice as often as any other state.
					state 		= Random.Range (0, RUN);
					if(state > DIG) state = ROTATE;
					
					// A poop dropped on a layer 9 surface is followed by DIG, which plays the walk
					// animation for 1 second.
					if(oldState == POOP && wc) {
						state 		= DIG;
						anim.CrossFadeInFixedTime("Walk", 0.5f);
						stateTime 	= 1;
					} else {
						if(state == IDLE) {
							anim.CrossFadeInFixedTime ("Idle", 0.5f);
						} else if(state == SLEEPING) {
							anim.CrossFadeInFixedTime ("Sleep", 0.5f);
							stateTime = Random.Range (7, 15);
						} else if(state == LAYING) {
							anim.CrossFadeInFixedTime ("Laying", 0.5f);
						} else if(state == SIT) {
							anim.CrossFadeInFixedTime ("Sit", 0.5f);
						} else if(state == WALK) {
							anim.CrossFadeInFixedTime ("Walk", 0.5f);
							stateTime = Random.Range (5, 12);
							// Values 8 and 9 make 20 percent of walks turn; rotateTime is then at
							// least 5, never 1, so the turn goes the negative way.
							if(Random.Range(0, 10) > 7) rotateTime = stateTime;
						} else if(state == SHAKE) {
							anim.CrossFadeInFixedTime ("Shake", 0.5f);
							stateTime = Random.Range (1, 2);
						} else if(state == ROTATE) {
							// More than 3 units from home the animal steers back; 200 seconds is
							// only a ceiling, as the grounded block ends the state once home lies
							// ahead.
							if(Vector3.Distance(transform.position, home.position) > 3) {
								homing = true;
								rotateTime = stateTime = 200;
							} else rotateTime = Random.Range (-(stateTime * 0.5f), (stateTime * 0.5f));
							anim.CrossFadeInFixedTime ("Walk", 0.5f);
						} else if(state == LOOKL) {
							anim.CrossFadeInFixedTime ("Look Left", 0.5f);
						} else if(state == LOOKR) {
							anim.CrossFadeInFixedTime ("Look Right", 0.5f);
						} else if(state == PEE) {
							anim.CrossFadeInFixedTime ("Peeing", 0.5f);
						} else if(state == POOP) {
							anim.CrossFadeInFixedTime ("Pooping", 0.5f);
							// wc is only true while touching a layer 9 object, so poop is only
							// spawned there.
							if(wc) Instantiate (poop, ass.position, Quaternion.identity);
						} else if(state == PROWL) {
							anim.CrossFadeInFixedTime ("Prowl", 0.5f);
						} else if(state == SAD) {
							anim.CrossFadeInFixedTime ("Sad", 0.5f);
						} else if(state == SNARL) {
							anim.CrossFadeInFixedTime ("Snarl", 0.5f);
							stateTime = 0.4f;
						}
		
					}
					// Kept after a dig too, so one poop is followed by one dig.
					oldState = state;

				}
			}

		} else if(carried) {

			if(state == ATTACK){
				// Held upright while carried; when stateTime runs out it settles into LAYING or
				// SIT, which stops this block.
				transform.rotation = Quaternion.identity;
				if(stateTime < 0) {
					if(Random.Range(0, 10) > 4) {
						state = LAYING;
						anim.CrossFadeInFixedTime("Laying", 0.5f);
					} else {
						state = SIT;
						anim.CrossFadeInFixedTime("Sit", 0.5f);
					}
				}
			}

			// Being put down: run on a random heading of 0 to 358 degrees for 1 to 5 seconds.
			if(!rigid.isKinematic) {
				carried = false;
				state = RUN;
				anim.CrossFadeInFixedTime("Run", 0.5f);
				stateTime = Random.Range(1, 6);
				transform.rotation = Quaternion.identity;
				transform.Rotate(0, Random.Range(0, 359), 0);
			}

		}

		if(grounded) {

			if(state == ROTATE || state == WALK || state == PROWL || state == RUN) {
				
					// RUN moves at five times the walk speed, 0.75 units per second with the
					// default force; ROTATE only turns in place.
					if(state == WALK || state == PROWL) transform.Translate(0, 0, force * Time.deltaTime);
					else if(state == RUN) transform.Translate(0, 0, (force*5) * Time.deltaTime);
					if(rotateTime != 0) { 
						if(homing) {
							Vector3 p = Vector3.RotateTowards(transform.rotation.eulerAngles, home.rotation.eulerAngles, 1 * Time.deltaTime, 0);
							transform.Rotate(0, (p.y - transform.rotation.y) * Time.deltaTime, 0);
							Vector3 dir = (home.position - transform.position).normalized;
							// A dot product above 0.9 means home is within about 26 degrees of
							// straight ahead; stateTime -1 makes the next frame pick a new state.
							float direction = Vector3.Dot(dir, transform.forward);
							if(direction > 0.9) {
								stateTime = -1;
								rotateTime = 0;
							}

						} else if(rotateTime == 1) transform.Rotate(0, force * 100 * Time.deltaTime, 0);
						else transform.Rotate(0, - force * 100 * Time.deltaTime, 0);
					}

			}

		}

		// A quaternion x or z above 0.01 means pitch or roll crept in, so the rotation is rebuilt
		// from yaw alone to keep the body upright.
		if(Mathf.Abs(transform.rotation.x) > 0.01f || Mathf.Abs(transform.rotation.z) > 0.01f) transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));

		if(transform.position.y < 0) {
			Vector3	pos;
			pos.x 	= transform.position.x;
			pos.y 	= 0.0f;
			pos.z 	= transform.position.z;
			transform.position = pos;
		} 
	}

	void OnCollisionEnter (Collision coll) {
		if(coll.gameObject.layer == 10) {
			// Backs off by five frames of walking, then turns for 7 to 12 seconds; Range(1, 3)
			// gives 1 or 2, choosing the positive or negative turn.
			transform.Translate(0, 0, -5 * force * Time.deltaTime);
			Debug.Log ("with Obstacle");
			stateTime = Random.Range (7, 13);
			rotateTime = Random.Range(1, 3);
			state = ROTATE;
			anim.CrossFadeInFixedTime("Walk", 0.5f);
		}
	}

	void OnCollisionStay (Collision coll) {
		// Set again on each frame of contact, because OnCollisionExit clears grounded and wc
		// whenever any contact ends.
		grounded = true;
		if(coll.gameObject.layer == 9) { wc = true; }
	}
	
	void OnCollisionExit () {
		grounded = false;
		wc = false; 
	}
}
