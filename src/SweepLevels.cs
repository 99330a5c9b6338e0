using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sweeping exercise scene: the round runs until LevelBreak, then after a short wait the master's
/// scene loads (the title in demo mode).
/// </summary>
public class SweepLevels : MonoBehaviour
{
    // PUBLIC
    public bool persist;
    public bool play = true;
    public float wait;

    void Awake()
    {
        if (SceneManager.sceneCount == 1) SceneManager.LoadScene("Japanese Temple Scene Camera", LoadSceneMode.Additive);
        // Progress is kept only when the game was started from the title.
        if (FindObjectOfType<P>() == null) persist = false; else persist = true;
    }

    void Update()
    {
        // In demo mode any key returns to the title.
        if (persist && P.demo && Input.anyKey) { P.demo = false; Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed); }
        if (!play && wait < Time.time)
        {
            // Pushed far ahead so the fade is asked for once.
            wait = float.MaxValue;
            if (P.demo) { P.demo = false; Initiate.Fade("SceneTitle", P.fadeColor, P.fadeSpeed); }
            else Initiate.Fade("SceneMasterDialogue", P.fadeColor, P.fadeSpeed);
        }
    }

    /// <summary>
    /// Ends the round; the scene changes two seconds later.
    /// </summary>
    public void LevelBreak()
    {
        if (persist) P.level[P.SWEEP]++;
        play = false;
        wait = Time.time + 2;
    }
}
