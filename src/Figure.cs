/*
 * Controls a character with two modes kept in M.state: raking, with the rake shown and stones
 * kinematic, and stone handling, where touching a stone highlights it and clicks pick up, rotate
 * or drop it. Space switches modes when nothing is touched or carried. Each frame compares
 * position with the last frame to choose walking or standing animations and set animation speed.
 */
using UnityEngine;


public class Figure : MonoBehaviour {

	public Transform figure;
	public Transform rake;
	public Transform stoneCarried;
	public Transform stoneTouched;
	private Vector3 rotRake;
	private Vector3 rotStone;
	private Vector3 pos;
	private Vector3 posRake;
	private Vector3 posStone;
	private Animator animator;
	/// <summary>
	/// Animations restart only when subState changes, so a crossfade is not retriggered every
	/// frame.
	/// </summary>
	public int subState;
	private int motion;
	private Vector3 oldPosition;
	public int IDLE;
	private const int STANDING = 0, WALKING = 1, RAKING = 2;

	public Transform[] stones;
	private Material stoneOrg;
	public  Material  stoneLit;

	// Use this for initialization
	void Start () {

		rotRake = new Vector3(0, 190, 0);
		rotStone = new Vector3(0, 10, 0);
		posRake = new Vector3(-0.05f, -0.1f, 1.1f);
		pos = new Vector3(0, -0.1f, 0);
		posStone = new Vector3 (0, 0.5f, 0.5f);
		animator = figure.GetComponent<Animator> ();
		M.state = M.RAKE;
		subState = 0;


	}
	
	// Update is called once per frame
	void Update () {

		if(M.state == M.STONE && stoneCarried != null) {

			// Dropping: unparent and give the stone back to physics with its collider, which was
			// off while carried.
			if(Input.GetMouseButtonUp(0) || Input.GetKeyUp (KeyCode.Space)) {
				stoneCarried.transform.parent = null;
				stoneCarried.transform.GetComponent<Rigidbody>().isKinematic = false;
				stoneCarried.transform.GetComponent<Collider>().enabled = true;
				stoneCarried = null;
				animator.CrossFadeInFixedTime ("StandArmsCrossed", 0.5f);
			} else if(Input.GetMouseButtonUp (2) || Input.GetKeyUp (KeyCode.LeftAlt)) {
				// Middle button or left Alt turns the carried stone 45 degrees about z; right
				// button or left Ctrl about x.
				stoneCarried.Rotate(0,0,45);
			} else if(Input.GetMouseButtonUp (1) || Input.GetKeyUp (KeyCode.LeftControl)) {
				stoneCarried.Rotate(45,0,0);
			}

		} else if(M.state == M.STONE && stoneTouched != null) {

			if(Input.GetMouseButtonUp(0) || Input.GetKeyUp (KeyCode.Space)) {
				// The highlight is undone, then the stone is frozen, its collider turned off and
				// parented at posStone so it follows the figure.
				stoneCarried = stoneTouched;
				stoneTouched.transform.GetComponent<Renderer>().material = stoneOrg;
				stoneCarried.transform.GetComponent<Rigidbody>().isKinematic = true;
				stoneCarried.transform.GetComponent<Collider>().enabled = false;
				stoneCarried.transform.SetParent (transform);
				stoneCarried.transform.localPosition = posStone;
				stoneTouched = null;
				animator.CrossFadeInFixedTime ("StandHold", 0.5f);
			} else if(Input.GetMouseButtonUp(1) || Input.GetKeyUp (KeyCode.LeftControl)) {
				stoneTouched.transform.GetComponent<Renderer>().material = stoneOrg;
				stoneTouched.transform.GetComponent<Rigidbody>().isKinematic = false;
				stoneTouched = null;
			}

		} else if(Input.GetKeyUp (KeyCode.Space)){
			this.ChangeState ();
		}

		if(M.state == M.RAKE) {
			figure.transform.localEulerAngles = rotRake;
			figure.transform.localPosition = posRake;
		} else if(M.state == M.STONE) {
			figure.transform.localEulerAngles = rotStone;
			figure.transform.localPosition = pos;
		}

		// Moving is judged from position, not input: more than 0.001 units since the last frame.
		if(Vector3.Distance(transform.position, oldPosition) > 0.001f) {
			if(M.state == M.RAKE) {
				if(subState != RAKING) {
					subState = RAKING;
					animator.CrossFadeInFixedTime ("Rake", 0.5f);
				}
			} else if(M.state == M.STONE) {
				if(subState != WALKING) {
					subState = WALKING;
					if(stoneCarried != null) animator.CrossFadeInFixedTime ("StandHold", 0.5f);
					else animator.CrossFadeInFixedTime ("Walk", 0.5f);
				}
			}
		} else {
			if(M.state == M.RAKE && subState != STANDING) {
				subState = STANDING;
				animator.CrossFadeInFixedTime ("RakeWait", 0.5f);
			}
			if(M.state == M.STONE && subState != STANDING) {
				subState = STANDING;
				if(stoneCarried != null) animator.CrossFadeInFixedTime ("StandHold", 0.5f);
				else animator.CrossFadeInFixedTime ("StandHandsCrossed", 0.5f);
			}
		}

		// A 0.005 step gives speed 0.5; up to 0.001 per frame falls back to 1.
		float speed = (Vector3.Distance (transform.position, oldPosition))*100;
		if(speed > 0.1f) {
			animator.speed = speed;
		} else {
			animator.speed = 1;
		}
		oldPosition = transform.position;

	}

	void OnCollisionEnter(Collision collInfo) {
		
		if(M.state == M.STONE) {
			
			if(collInfo.transform.tag.Equals ("Stone")) {
				if(stoneTouched != null) {
					stoneTouched.transform.GetComponent<Renderer>().material = stoneOrg;
					stoneTouched = null;
				}
				// A new touch replaces the old one after its material is restored; the stone is
				// frozen while highlighted and its material kept in stoneOrg.
				stoneTouched = collInfo.transform;
				stoneTouched.transform.GetComponent<Rigidbody>().isKinematic = true;
				stoneOrg = stoneTouched.transform.GetComponent<Renderer>().material;
				stoneTouched.transform.GetComponent<Renderer>().material = stoneLit;
			} else if(collInfo.transform.tag.Equals ("Animal") &&
			Input.GetMouseButtonUp (1)) {
				// Carried like a stone, and any highlighted stone is released.
				collInfo.transform.SetParent (transform);
				collInfo.transform.localPosition = posStone;
				stoneCarried = collInfo.transform;
				stoneCarried.transform.GetComponent<Collider>().enabled = false;
				stoneCarried.transform.GetComponent<Rigidbody>().isKinematic = true;
				if(stoneTouched != null) {
					stoneTouched.transform.GetComponent<Renderer>().material = stoneOrg;
					stoneTouched.transform.GetComponent<Rigidbody>().isKinematic = false;
				}
				stoneTouched = null;
			}
		}
	}

	// The dog is picked up on the right click's release while touching it, not only in the step
	// the touch begins.
	void OnCollisionStay(Collision collInfo) {
		if(collInfo.transform.tag.Equals ("Animal")) OnCollisionEnter(collInfo);
	}

	public void ChangeState() {

		if(M.state == M.RAKE) {
			M.state = M.STONE;
			if(stoneCarried != null) animator.CrossFadeInFixedTime ("StandHold", 0.5f);
			else animator.CrossFadeInFixedTime ("StandHandsCrossed", 0.5f);
			rake.gameObject.SetActive(false);
			// Entering stone mode frees every stone to physics; the other branch freezes them all
			// again.
			for(int i = 0; i < stones.Length; i++) stones[i].GetComponent<Rigidbody>().isKinematic = false;
		}else if(M.state == M.STONE) {
			M.state = M.RAKE;
			animator.CrossFadeInFixedTime ("RakeWait", 0.5f);
			rake.gameObject.SetActive(true);
			for(int i = 0; i < stones.Length; i++) stones[i].GetComponent<Rigidbody>().isKinematic = true;
		}

	}
}
