/*
 * Runs the title screen. On wake it additively loads the shared camera scene, clears the demo flag
 * and sets an idle deadline. Each frame it quits on Escape. Once the deadline passes with no Fader
 * present, it starts a demo by fading to a randomly chosen scene. The public handlers each fade to
 * one fixed scene, and OnStartGame first calls P.LevelStart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonStartScene : MonoBehaviour
{
	public float demoTime;

	void Awake()
	{
        SceneManager.LoadScene("Japanese Temple Scene Camera", LoadSceneMode.Additive);

        // The inspector value is kept and the current time plus 60 seconds is added to it, so a
        // value of 0 at time 5 gives a deadline of 65.
        demoTime += Time.time + 60;
		P.demo = false;
        // On WebGL the cursor is reset to the system default.
        if (Application.platform == RuntimePlatform.WebGLPlayer) {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }

    // Update is called once per frame
	void Update ()
	{
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
        // Untouched on the title until demoTime, and with no fade under way, the game plays one of
        // the exercises or the master as a demo.
        if (!P.demo && Time.time > demoTime && FindObjectOfType<Fader>() == null)
        {
            P.demo = true;
            // With integer bounds, Random.Range excludes the upper bound, so 0 to 4 picks one of
            // the four names.
            Initiate.Fade(new[] { "SceneZG", "SceneMedi", "SceneGong", "SceneMasterDialogue" }[Random.Range(0, 4)], Color.white, P.fadeSpeed);
        }
	}

	public void OnStartGame()
	{
        P.LevelStart();
		Initiate.Fade("SceneMasterDialogue", Color.white, P.fadeSpeed);
	}
	public void OnClickGarden()
	{
        Initiate.Fade ("SceneZG", Color.white, P.fadeSpeed);
    }
    public void OnClickSweep()
    {
        Initiate.Fade("SceneSweep", Color.white, P.fadeSpeed);
    }
    public void OnClickGong()
    {
        Initiate.Fade("SceneGong", Color.white, P.fadeSpeed);
    }
    public void OnClickMedi()
    {
        Initiate.Fade("SceneMedi", Color.white, P.fadeSpeed);
    }
    public void OnClickKinhin()
    {
        Initiate.Fade("SceneKinhin", Color.white, P.fadeSpeed);
    }
    public void OnClickReturn()
	{
		Initiate.Fade ("SceneTitle", Color.white, P.fadeSpeed);
	}
}
