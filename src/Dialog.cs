/*
 * Runs the master dialogue scene. It makes sure the camera scene is loaded and sets the cursor.
 * From P.scene and P.demo it places the figure and chooses which saved garden MeshDeformer reads.
 * After a delay it picks one conversation, which is the opening talk, the worldview talk, a story,
 * or a success or failure reply, and enables the ConversationTrigger for it. It also handles
 * Escape, leaving demo mode, F2 screenshots and a cloth color taken from the rank.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PixelCrushers.DialogueSystem;
using System.IO;

public class Dialog : MonoBehaviour
{
	/// <summary>
	/// A Time.time deadline; Update chooses the conversation on the first frame after it passes.
	/// </summary>
	public float wait;
    /// <summary>
    /// The next screenshot number. CheckScrshtNr moves it past files that already exist.
    /// </summary>
    public int scrShtNr;

    /// <summary>
    /// Set true in Start and cleared when the conversation is chosen, so the choice is made only
    /// once per scene load.
    /// </summary>
    public bool trig;

	public ConversationTrigger cTrigger;
    public MeshDeformer meshDeformer;
    /// <summary>
    /// Spots where the figure can stand. Scene 1 always uses index 1, and the other cases pick one
    /// at random.
    /// </summary>
    public Transform[] places;
    public Transform comun;
    public DialogueSystemTrigger dSTrigger;
    public Texture2D[] cursorTexture;
    public CursorMode cursorMode = CursorMode.Auto;
    public Material cloth;
    public Vector2 hotSpot = Vector2.zero;

    void Awake()
    {
        // The camera scene is added only when this is the only loaded scene, so it is not loaded a
        // second time.
        if (SceneManager.sceneCount == 1)
        {
            SceneManager.LoadScene("Japanese Temple Scene Camera", LoadSceneMode.Additive);

        }
    }

    void Start()
    {
        trig = true;
        Cursor.visible = true;
        // Outside WebGL the first cursor texture is used with hotSpot; on WebGL the default cursor
        // is restored.
        if (Application.platform != RuntimePlatform.WebGLPlayer)
        {
            Cursor.SetCursor(cursorTexture[0], hotSpot, cursorMode);

        }
        else {
            Cursor.SetCursor(null, Vector2.zero, cursorMode);
        }
        CheckScrshtNr();
        // Scene 0 waits 7 seconds and enables dSTrigger. Scene 1 starts at once beside places[1].
        // Every other value, negatives included, starts at once at a random spot. Only values of 3
        // and above, or negative ones, load the "saving180" garden.
        switch (P.scene)
        {
            case 0:
                wait = Time.time + 7.0f;
                dSTrigger.enabled = true;
                meshDeformer.gardenFileName = "saving180-four-stones";
                meshDeformer.readFromFile = true;
                break;
            case 1:
                wait = 0.0f;
                comun.position = places[1].position;
                meshDeformer.gardenFileName = "saving180-four-stones";
                meshDeformer.readFromFile = true;
                cTrigger.conversation = "Rel WorldView Conversation";
                break;
            case 2:
                meshDeformer.gardenFileName = "saving180-four-stones";
                meshDeformer.readFromFile = true;
                wait = 0.0f;
                comun.position = places[Random.Range(0, places.Length)].position;
                break;
            default:
                meshDeformer.gardenFileName = "saving180";
                meshDeformer.readFromFile = true;
                wait = 0.0f;
                comun.position = places[Random.Range(0, places.Length)].position;
                break;
        }
        // Demo mode replaces the garden and the position chosen above, but keeps wait and the
        // conversation set by P.scene.
        if (P.demo) {
            meshDeformer.gardenFileName = "saving180-four-stones";
            meshDeformer.readFromFile = true;
            comun.position = places[Random.Range(0, places.Length)].position;
        }

        // Colored once here; UpdateLevel colors it again on request.
        cloth.color = LevelColoring();
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape)) {
            Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed);
        }
        // Any key in demo mode clears the flag before returning to the title. Escape alone also
        // returns there but leaves P.demo as it is.
        if (P.demo && Input.anyKey)
        {
            P.demo = false;
            Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed);
        }
        CaptureScreen();
        
        // With wait at 0 this runs on the first Update. In scene 0 it runs about 7 seconds after
        // Start.
        if (wait < Time.time && trig)
        {
            trig = false;
            switch (P.scene)
            {
                case 0:
                    cTrigger.conversation = "Start Conversation";
                    Debug.Log("Choosing Conv: " + cTrigger.conversation);
                    cTrigger.enabled = true;
                    break;
                case 1:
                    cTrigger.conversation = "Rel WorldView Conversation";
                    Debug.Log("Choosing Conv: " + cTrigger.conversation);
                    cTrigger.enabled = true;
                    break;
                default:
                    // A story is possible only when this is not a repeat, stories remain, and the
                    // last exercise was sweep or garden. Even then it is picked only when
                    // Random.Range(0, 10) gives 5 to 9, which is half the time.
                    if (!P.again && P.storyNr < P.storyAmount)
                    {
                        if (P.lastScene == P.SWEEP || P.lastScene == P.ZG)
                        {
                            if (Random.Range(0, 10) > 4)
                            {
                                switch (P.storyNr)
                                {
                                    case 0:
                                        cTrigger.conversation = "StoryChild";
                                        break;
                                    case 1:
                                        cTrigger.conversation = "Metta1";
                                        break;
                                    case 2:
                                        cTrigger.conversation = "StoryThief";
                                        break;
                                    case 3:
                                        cTrigger.conversation = "Metta2";
                                        break;
                                }
                                // Advancing storyNr means each story is told at most once per run
                                // of storyNr.
                                P.storyNr++;
                            }
                            else if (P.success == 1)
                            {
                                cTrigger.conversation = "Success";
                                Debug.Log("Choosing Conv: " + cTrigger.conversation);
                            }
                            else
                            {
                                cTrigger.conversation = "Failure";
                                Debug.Log("Choosing Conv: " + cTrigger.conversation);
                            }
                        }
                        else if (P.success == 1)
                        {
                            cTrigger.conversation = "Success";
                            Debug.Log("Choosing Conv: " + cTrigger.conversation);
                        }
                        else
                        {
                            cTrigger.conversation = "Failure";
                            Debug.Log("Choosing Conv: " + cTrigger.conversation);
                        }

                    }
                    else if (P.success == 1)
                    {
                        cTrigger.conversation = "Success";
                        Debug.Log("Choosing Conv: " + cTrigger.conversation);
                    }
                    else
                    {
                        cTrigger.conversation = "Failure";
                        Debug.Log("Choosing Conv: " + cTrigger.conversation);
                    }
                    // The trigger is enabled only after conversation is set, so it starts the
                    // chosen talk.
                    cTrigger.enabled = true;
                    break;
            }
        }
    }

    void CaptureScreen()
    {
        if (Input.GetKeyUp(KeyCode.F2))
        {
            ScreenCapture.CaptureScreenshot("Scrsht-CYTARIA-MasterDialogue-" + scrShtNr + ".png");
            scrShtNr++;
        }
    }

    void CheckScrshtNr()
    {
        // Counts up from the current number until a name is free; with files 0 and 1 present it
        // stops at 2.
        while (true)
        {
            var fileName = "Scrsht-CYTARIA-MasterDialogue-" + scrShtNr + ".png";
            if (File.Exists(fileName))
                scrShtNr++;
            else
            {
                Debug.Log("ScrSht Nr set to: " + scrShtNr);
                break;
            }
        }
    }

    /// <summary>
    /// Applies LevelColoring to the cloth again, for use after P.successAll changes.
    /// </summary>
    public void UpdateLevel() {
        cloth.color = LevelColoring();
    }

    /// <summary>
    /// Exclusive thresholds in ascending order: below 3 black, 3–4 gray, 5–8 red, 9–11 cyan, 12–15
    /// yellow, 16–18 green, 19–20 blue, 21 magenta, and 22 or more white. A count of 10 gives cyan.
    /// </summary>
    public Color LevelColoring() {

        if (P.successAll < 3) {
            return Color.black;
        }
        if (P.successAll < 5) {
            return Color.gray;
        }
        if (P.successAll < 9)
        {
            return Color.red;
        }
        if (P.successAll < 12)
        {
            return Color.cyan;
        }
        if (P.successAll < 16)
        {
            return Color.yellow;
        }
        if (P.successAll < 19)
        {
            return Color.green;
        }
        if (P.successAll < 21)
        {
            return Color.blue;
        }
        if (P.successAll < 22)
        {
            return Color.magenta;
        }
        return Color.white;
    }
}
