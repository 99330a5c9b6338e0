/*
 * Sets up and closes a meditation scene for the current level. Start reads the level from P when a
 * P object exists, picks the breath target countTo and the session length, fills the help labels
 * and places the community at a random spot. Update handles the help pad timing, leaving to the
 * title, and the "l" shortcut. After MediMovement and MediControl signal the end, it records
 * success and runs a delayed fade to the next scene.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MediLevels : MonoBehaviour
{
    // PUBLIC
    public MediControl mediControl;
    public MediMovement mediMov;
    public int level, levelSuccess; public float wait;
    /// <summary>
    /// Static so Breath and Controller can read it; 0 means breaths are not counted.
    /// </summary>
    public static int countTo = 0;
    public string levelGoal; public Text levelText; public bool persist;
    public Transform[] places;
    public Transform comun;
    public GameObject pad;
    public Image mouse;
    public Text[] mouseButtons;
    public Image[] mouseLines;
    public float waitTime;
    public bool helpVisible;

    void Awake()
    {
        // With only this scene open, the camera scene is loaded on top of it.
        if (SceneManager.sceneCount == 1) SceneManager.LoadScene("Japanese Temple Scene Camera", LoadSceneMode.Additive);
    }

    void Start()
    {
        mouse.enabled = true;
        // Expects at least three entries in both mouseButtons and mouseLines.
        for (int i = 0; i < 3; i++)
        {
            mouseButtons[i].text = string.Empty; mouseLines[i].enabled = false;
        }

        pad.SetActive(false);

        Cursor.visible = false;
        P.lastScene = P.MEDI;
        // persist is true only when an active P object is present.
        if (FindObjectOfType<P>() == null) persist = false; else persist = true;
        if (persist) { P.success = 0; level = P.level[P.MEDI]; } else level = 0;

        levelGoal = "Focus the Attention (yellow) toward the Breath (blue)";

        // Levels 1 to 4 alternate a target of 2 and 10 breaths, with sessions growing from 30 to
        // 120 seconds. Level 0 and any higher level skip counting and show no reset label.
        switch (level)
        {
            case 0:
                countTo = 0; mediControl.mediTime = 20;
                mouseButtons[0].text = "hold to focus";
                mouseLines[0].enabled = true;
                break;
            case 1:
                countTo = 2; mediControl.mediTime = 30;
                mouseButtons[0].text = "hold to focus";
                mouseLines[0].enabled = true;
                mouseButtons[1].text = "reset";
                mouseLines[1].enabled = true;
                break;
            case 2:
                countTo = 10; mediControl.mediTime = 60;
                mouseButtons[0].text = "hold to focus";
                mouseLines[0].enabled = true;
                mouseButtons[1].text = "reset";
                mouseLines[1].enabled = true;
                break;
            case 3:
                countTo = 2; mediControl.mediTime = 90;
                mouseButtons[0].text = "hold to focus";
                mouseLines[0].enabled = true;
                mouseButtons[1].text = "reset";
                mouseLines[1].enabled = true;
                break;
            case 4:
                countTo = 10; mediControl.mediTime = 120;
                mouseButtons[0].text = "hold to focus";
                mouseLines[0].enabled = true;
                mouseButtons[1].text = "reset";
                mouseLines[1].enabled = true;
                break;
            default:
                countTo = 0; mediControl.mediTime = 180;
                mouseButtons[0].text = "hold to focus";
                mouseLines[0].enabled = true;
                break;
        }

        if (countTo > 0)
        {
            Debug.Log(countTo);
            levelGoal = levelGoal + "\nReset Breath Count on " + countTo.ToString();
            levelText.text = levelGoal;
        }

        helpVisible = false;

        if (P.demo) { levelText.text = "Demo Mode"; helpVisible = true; pad.SetActive(false); }

        waitTime = Time.time;

        // Random the Position of Comunity
        comun.position = Vector3.zero;
        comun.rotation = Quaternion.identity;
        Transform place = places[Random.Range(0, places.Length)];
        comun.position = place.position;
        comun.rotation = place.rotation;
    }

    void Update()
    {
        // The help pad appears 10 seconds after Start and is hidden again once 30 seconds have
        // passed.
        if (helpVisible && waitTime + 30f < Time.time) pad.SetActive(false);
        else if (!helpVisible && waitTime + 10f < Time.time) { helpVisible = true; pad.SetActive(true); }

        if (Input.GetKey(KeyCode.Escape)) Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed);

        if (persist && P.demo)
        {
            if (Input.anyKey) { P.demo = false; Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed); }
        }

        // Releasing L during play stops the session and sends it to the closing branch without
        // waiting for the timer.
        if (mediControl.play && Input.GetKeyUp("l"))
        {
            mediControl.play = false; mediMov.readyState = true; mediMov.readyTrigger = false;
        }

        // Schedules the exit: with wait at 0 and Time.time at 40, wait becomes 45.
        if (!mediControl.play && mediMov.readyState && mediMov.readyTrigger) { wait += Time.time + 5f; mediMov.readyTrigger = false; }
        else if (!mediControl.play && mediMov.readyState && !mediMov.readyTrigger)
        {
            if (wait < Time.time)
            {
                if (persist)
                {
                    // A session counts as a success only above 1 concentration; the MEDI level
                    // advances either way.
                    if (MedM.concentration > 1 && persist) { P.successAll++; P.success = 1; }
                    MedM.concentration = 0;
                    P.level[P.MEDI] += 1;
                }

                // Re-enables play and pushes wait 100 seconds ahead while the fade runs.
                mediControl.play = true; mediMov.readyState = false; wait = 100 + Time.time;

                if (P.demo) { P.demo = false; Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed); }
                else { Initiate.Fade("SceneMasterDialogue", P.fadeColor, P.fadeSpeed); }
            }
        }
    }
}
