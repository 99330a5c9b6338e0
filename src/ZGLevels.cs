/*
 * Sets up and scores one garden-raking level. Awake picks the level, sets the mesh deformer's file
 * and random flags, the mouse-button hints and the goal text, then starts the timer. Update forces
 * a break after long play, and whenever the rake input's evalStart flag is set it checks the
 * deformer's counts against per-level thresholds. A pass advances P.level[P.ZG], stops play and
 * sets wait three seconds ahead; the first Update past wait saves the garden and fades to the next
 * scene. persist is true only when a P component exists, and it gates reading the level and
 * changing the success counters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

public class ZGLevels : MonoBehaviour {

	public Transform monk;
	public DialogueSystemTrigger dsTrigger;
	public RakeInput rakeInput;
	public MeshDeformer meshDeformer;
	public int level = 0;
	/// <summary>
	/// Time after which Update saves and fades once play has stopped; pushed 100 seconds ahead
	/// after firing so the fade starts only once.
	/// </summary>
	public float wait;
	public string levelGoal;
	public Text levelText;
	public bool persist = false;

	public GameObject pad;
	public Image mouse;
	public Text[] mouseButtons;
	public Image[] mouseLines;
	public Footstep[] foot;
	public GameObject dharmaKit;
	/// <summary>
	/// Time.time at the end of Awake; the 30, 90 and 120 second limits in Update count from it.
	/// </summary>
	public float waitTime;
	public bool helpVisible = false;

	public Button buttonBreak;

	void Awake () {
		// Adds the camera scene additively only when this is the only loaded scene.
		if (SceneManager.sceneCount == 1) {
			SceneManager.LoadScene ("Japanese Temple Scene Camera", LoadSceneMode.Additive);
		}

		mouse.enabled = true;
		// Clears all three hint slots, so both arrays need at least three entries; each level case
		// fills only the slots it uses.
		for (int b=0; b < 3; b++) {
			mouseButtons [b].text = string.Empty;
			mouseLines [b].enabled = false;
		}
		Cursor.visible = true;
		if (Application.platform == RuntimePlatform.WebGLPlayer)
			Cursor.SetCursor (null, Vector2.zero, CursorMode.Auto);

		rakeInput.play = true;
		meshDeformer.gardenFileName = "saving180";
		meshDeformer.stonePresent = false;

		P.lastScene = P.ZG;
		// Check if single level or tourney
		if (FindObjectOfType<P> () != null) {
			persist = true;
		} else {
			persist = false;
		}
		// Outside persist mode the level stays at its Inspector value.
		if (persist) {
			P.success = 0;
			level = P.level [P.ZG];
		}
		if (P.level == null) P.level = new int [5];
	
		switch (level) {
		case 0:
			levelGoal = "Erase Stone Garden, then ask Master";
			// Outside WebGL the four-stone garden is read from file; WebGL builds get a random
			// garden instead.
			if (Application.platform != RuntimePlatform.WebGLPlayer) {
				meshDeformer.gardenFileName = "saving180-four-stones";
				meshDeformer.readFromFile = true;
			} else {
				meshDeformer.makeRandom = true;
			}
			mouseButtons [0].text = "rake";
			mouseLines [0].enabled = true;
			rakeInput.FlipRake (); // initally set to perpendicular
			break;
		case 1:
			levelGoal = "Rake the Whole Garden in Patterns, then ask Master";
			// Levels 1 and up read and write the same saving180 file outside WebGL, and show more
			// hint slots as levels rise.
			if (Application.platform != RuntimePlatform.WebGLPlayer) {
				meshDeformer.readFromFile = true;
				meshDeformer.writeToFile = true;
			}
			mouseButtons [0].text = "rake";
			mouseLines [0].enabled = true;
			mouseButtons [1].text = "hold direction";
			mouseLines [1].enabled = true;
			break;
		case 2:
			levelGoal = "Rake the Whole Garden in Horizontal Lines, then ask Master";
			if (Application.platform != RuntimePlatform.WebGLPlayer) {
				meshDeformer.readFromFile = true;
				meshDeformer.writeToFile = true;
			}
			mouseButtons [0].text = "rake";
			mouseLines [0].enabled = true;
			mouseButtons [1].text = "hold direction";
			mouseLines [1].enabled = true;
			mouseButtons [2].text = "flip rake";
			mouseLines [2].enabled = true;
			break;
		case 3:
			levelGoal = "Erase Stone Garden, then ask Master";
			if (Application.platform != RuntimePlatform.WebGLPlayer) {
				meshDeformer.readFromFile = true;
				meshDeformer.writeToFile = true;
			}
			mouseButtons [0].text = "rake";
			mouseLines [0].enabled = true;
			mouseButtons [1].text = "hold direction";
			mouseLines [1].enabled = true;
			mouseButtons [2].text = "flip rake";
			mouseLines [2].enabled = true;
			// From level 3 on, M.footsteps is set and the dharmaKit object is shown.
			M.footsteps = true;
			dharmaKit.SetActive (true);
			break;
		case 4:
			levelGoal = "Rake the Whole Garden in Vertical Lines, then ask Master";
			if (Application.platform != RuntimePlatform.WebGLPlayer) {
				meshDeformer.readFromFile = true;
				meshDeformer.writeToFile = true;
			}
			mouseButtons [0].text = "rake";
			mouseLines [0].enabled = true;
			mouseButtons [1].text = "hold direction";
			mouseLines [1].enabled = true;
			mouseButtons [2].text = "flip rake";
			mouseLines [2].enabled = true;
			M.footsteps = true;
			dharmaKit.SetActive (true);
			break;
		default:
			levelGoal = "Rake the Whole Garden in harmonious Patterns, then ask Master";
			if (Application.platform != RuntimePlatform.WebGLPlayer) {
				meshDeformer.readFromFile = true;
				meshDeformer.writeToFile = true;
			}
			mouseButtons [0].text = "rake";
			mouseLines [0].enabled = true;
			mouseButtons [1].text = "hold direction";
			mouseLines [1].enabled = true;
			mouseButtons [2].text = "flip rake";
			mouseLines [2].enabled = true;
			M.footsteps = true;
			dharmaKit.SetActive (true);
			break;
		}
		helpVisible = true;
		waitTime = Time.time;
		// Demo mode replaces the goal text and hides the help pad at once rather than after 30
		// seconds.
		if (P.demo) {
			levelGoal = "Demo Mode";
			if (Application.platform != RuntimePlatform.WebGLPlayer) {
				meshDeformer.gardenFileName = "saving180-four-stones";
				meshDeformer.readFromFile = true;
			}
			helpVisible = false; 
			pad.SetActive (false);
		}
		levelText.text = levelGoal;
		waitTime = Time.time;
	}

	void Update () {
		if (rakeInput.play) {
			// Longest limit is tested first so one branch runs per frame; with waitTime 10 and
			// Time.time 105, only the break button is enabled.
			if (waitTime + 120 < Time.time) { // break
				LevelBreak ();
			} else if (waitTime + 90 < Time.time) { // break
				buttonBreak.enabled = true;
			} else if (helpVisible && waitTime + 30 < Time.time) {
				helpVisible = false;
				pad.SetActive (false);
			}
		}
		if (Input.GetKey (KeyCode.Escape)) {
			Initiate.Fade ("SceneTitle", P.fadeColor, P.fadeSpeed);
		}
		// In persist demo mode any key ends demo mode and returns to the title.
		if (persist && P.demo == true && Input.anyKey) {
			P.demo = false;
			Initiate.Fade ("SceneTitle", P.fadeColor, P.fadeSpeed);
		}
		if (rakeInput.play && Input.GetKeyUp ("l")) {
			LevelBreak ();
		}
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}

		// evalStart is cleared here so each request is scored once; the monk is moved back to the
		// origin first.
		if (rakeInput.evalStart) {
			monk.position = new Vector3 (0, 0, 0);
			Debug.Log ("Eval. zeros: " + meshDeformer.zeros + " h v ne nw: " + meshDeformer.h + " " + meshDeformer.v + " " + meshDeformer.ne +
			" " + meshDeformer.nw + " ");
			rakeInput.evalStart = false;	
			switch (level) {
			case 0:
				// Level 0 passes when zeros exceeds 32500; level 3 below uses a stricter 32750.
				if (meshDeformer.zeros > 32500) {
					if (persist) {
						P.success = 1;
						P.successAll++;
					}
					P.level [P.ZG]++;
					rakeInput.play = false;
					wait = Time.time + 3;
					}
				break;
			case 1:
				if (meshDeformer.zeros < 10000) {
					// Level 1 passes below 10000 zeros; successAll rises only if h and v differ by
					// under 2000, so 6000 and 5000 counts but 9000 and 5000 does not.
					if (Mathf.Abs (meshDeformer.h-meshDeformer.v) < 2000) {
						if(persist)
							P.successAll++;
					}
					if (persist) {
						P.success = 1;
					}
					P.level [P.ZG]++;
					rakeInput.play = false;
					wait = Time.time + 3;
				}
				break;
			case 2:
				// Level 2 needs zeros under 5000 and v, ne and nw each under 3000, with h left
				// unbounded; level 4 bounds h instead of v.
				if (meshDeformer.zeros < 5000 && meshDeformer.v < 3000 
					&& meshDeformer.ne < 3000 && meshDeformer.nw < 3000) {
					if (persist) {
						P.successAll++;
					}
					if (persist) {
						P.success = 1;
					}
					P.level [P.ZG]++;
					rakeInput.play = false;
					wait = Time.time + 3;
				}
				break;
			case 3:
				if (meshDeformer.zeros > 32750) {
					if (persist) {
						P.success = 1;
						P.successAll++;
					}
					P.level [P.ZG]++;
					rakeInput.play = false;
					wait = Time.time + 3;
				}
				break;
			case 4:
				if (meshDeformer.zeros < 5000 && meshDeformer.h < 3000 
					&& meshDeformer.ne < 3000 && meshDeformer.nw < 3000) {
					if (persist) {
						P.success = 1;
						P.successAll++;
					}
					P.level [P.ZG]++;
					rakeInput.play = false;
					wait = Time.time + 3;
				}
				break;
			default:
				if (meshDeformer.zeros < 10000) {
					// Unlike level 1, success here is set only when the balance test also passes.
					if (Mathf.Abs (meshDeformer.h - meshDeformer.v) < 2000) {
						if (persist)
							P.successAll++;
						if (persist) {
							P.success = 1;
						}

					}
					P.level[P.ZG]++;
					rakeInput.play = false;
					wait = Time.time + 3;
				}
				break;
			}
			// The dialogue trigger is disabled after every evaluation, pass or fail.
			dsTrigger.enabled = false;
		}
		// Runs once play has stopped and wait has passed: saves the garden, then fades to the
		// title in demo mode or to the master dialogue otherwise.
		if (!rakeInput.play && wait < Time.time) {
			wait = 100 + Time.time;
			meshDeformer.SaveGarden2File ();
			if (P.demo == true) {
				P.demo = false;
				Initiate.Fade ("SceneTitle", P.fadeColor, P.fadeSpeed);
			} else {
				Initiate.Fade ("SceneMasterDialogue", P.fadeColor, P.fadeSpeed);
			}
		}
	}

	/// <summary>
	/// Stops play and lets Update save and fade two seconds later; the level index advances only in
	/// persist mode.
	/// </summary>
	public void LevelBreak() {
		if (persist) {
			P.level [P.ZG]++;
		}
		rakeInput.play = false;
		wait = Time.time + 2;
	}
}
