/*
 * Sets up and scores the gong exercise. At start it reads the stored gong level when a P object
 * exists, sets the player's duration and the master's tempo from it, places the figure and shows
 * mouse help. During play it shows and hides the help pad, and handles Escape, leaving demo mode,
 * F2 screenshots and the "l" key. When the master has chimed and the player is no longer ready, it
 * raises the stored level and waits 3 seconds. It then scores success if misses are under a fifth
 * of the duration, and fades to the master dialogue, or to the title in demo mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PixelCrushers.DialogueSystem;
using UnityEngine.UI;
using System.IO;

public class GongLevels : MonoBehaviour
{

    public GongMovement mov;
    public GongMovement movMaster;
    public GongControl contrMonk;
    public GongControlMaster contrMaster;

    public int level;
    public int levelSuccess;

    public Text levelText;

    public float wait;
    public bool persist;

    public Transform[] places;
    public Transform comun;

    int scrShtNr;

    public GameObject pad;

    public Image mouse;
    public Text[] mouseButtons;
    public Image[] mouseLines;
    /// <summary>
    /// The start time used for the 3-second and 30-second help timings.
    /// </summary>
    public float waitTime;
    public bool helpVisible;

    void Awake()
    {
        if (SceneManager.sceneCount == 1)
        {
            SceneManager.LoadScene("Japanese Temple Scene Camera", LoadSceneMode.Additive);

        } }

    // Use this for initialization
    void Start()
    {
        mouse.enabled = true;
        // Only the first three entries are cleared, so each array needs at least three elements.
        for (int i = 0; i < 3; i++) {
            mouseButtons[i].text = string.Empty;
            mouseLines[i].enabled = false;
        }

        Cursor.visible = false;
        CheckScrshtNr();
        // Set here so that RepeatScene replays this scene.
        P.lastScene = P.GONG;
        if (FindObjectOfType<P>() == null)
        {
            persist = false;
        }
        else
        {
            persist = true;
        }
        // With P present, the previous result is cleared and the stored level is used. Without it,
        // play always starts at level 0.
        if (persist)
        {
            P.success = 0;
            level = P.level[P.GONG];
        }
        else
        {
            level = 0;
        }
        // Duration is the number of master chimes. Speed is the starting interval in hundredths of
        // a second. Level 2, for example, starts at 2.2 seconds and loses 2 per chime, so it
        // reaches 120 after 50 chimes. Any level of 5 or more uses the default row.
        switch (level)
        {
            case 0:
                contrMonk.duration = 15;
                contrMaster.speed = 180;
                contrMaster.decriment = 0.0f;
                break;
            case 1:
                contrMonk.duration = 20;
                contrMaster.speed = 200;
                contrMaster.decriment = 1f;
                break;
            case 2:
                contrMonk.duration = 30;
                contrMaster.speed = 220;
                contrMaster.decriment = 2f;
                break;
            case 3:
                contrMonk.duration = 40;
                contrMaster.speed = 250;
                contrMaster.decriment = 3f;
                break;
            case 4:
                contrMonk.duration = 60;
                contrMaster.speed = 250;
                contrMaster.decriment = 4f;
                break;
            default:
                contrMonk.duration = 90;
                contrMaster.speed = 200;
                contrMaster.decriment = 3f;
                break;
        }

        helpVisible = false;
        // In demo mode the pad is hidden and helpVisible is already true, so Update never shows
        // it. Otherwise the pad appears after 3 seconds and is hidden again after 30.
        if (P.demo) {
            levelText.text = "Demo Mode";
            helpVisible = true;
            pad.SetActive(false);
        }
        waitTime = Time.time;
        mouseButtons[0].text = "gong";
        mouseLines[0].enabled = true;
        Transform place = places[Random.Range(0, places.Length)];
        comun.position = place.position;
        comun.rotation = place.rotation;
        contrMonk.play = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(contrMonk.play)
        {
            if (helpVisible && waitTime + 30 < Time.time)
                pad.SetActive(false);
            else if (!helpVisible && waitTime + 3 < Time.time)
            {
                helpVisible = true;
                pad.SetActive(true);

            }
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed);
        }
        if (persist && P.demo && Input.anyKey)
        {
            P.demo = false;
            Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed);
        }
        CaptureScreen();
        // The "l" key sets the master's count to 1 and the player's readiness to false, which sets
        // off the end branch below.
        if (contrMonk.play && Input.GetKeyUp("l"))
        {

            mov.readyState = false;
            movMaster.chimes = 1;
        }
        // This stays true on later frames. The play flag limits the level raise to once, and the
        // pushed-back wait limits the scoring to once.
        if (movMaster.chimes > 0 && !mov.readyState)
        {
            if (contrMonk.play)
            {

                if (persist)
                {
                    P.level[P.GONG]++;


                }
                wait = Time.time + 3.0f;
                contrMonk.play = false;

            }
            if (wait < Time.time)
            {
                // Misses are master chimes minus hits. With a duration of 15, 15 chimes and 13
                // hits give 2 misses, which is below 3, so this counts as a success.
                if (movMaster.chimes - contrMonk.hits < contrMonk.duration * 0.2f)
                {

                    levelSuccess++;
                    P.success = 1;
                    P.successAll++;

                }
                // A demo run clears the demo flag and returns to the title instead of the
                // dialogue.
                if (P.demo)
                {
                    P.demo = false;
                    Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed);
                }
                else
                {
                    Initiate.Fade("SceneMasterDialogue", P.fadeColor, P.fadeSpeed);
                }
                // Pushed ahead so the success is counted and the fade asked for once.
                wait = 100 + Time.time;
            }
        }
    }
    void CaptureScreen()
    {
        if (Input.GetKeyUp(KeyCode.F2))
        {
            ScreenCapture.CaptureScreenshot("Scrsht-CYTARIA-Gong-" + scrShtNr + ".png");
            scrShtNr++;
        }
    }
    void CheckScrshtNr()
    {
        while (true)
        {
            var fileName = "Scrsht-CYTARIA-Gong-" + scrShtNr + ".png";
            if (File.Exists(fileName))
                scrShtNr++;
            else
            {
                Debug.Log("ScrSht Nr set to: " + scrShtNr);
                break;
            }
        }
    }
}
