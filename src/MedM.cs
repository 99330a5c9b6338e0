/*
 * Holds static state shared by the meditation scripts, such as the ready flag, breath count,
 * concentration and level, and takes numbered screenshots on F11. At Start the number is advanced
 * past existing files with the same name pattern, so new screenshots do not overwrite earlier
 * ones.
 */
using UnityEngine;

public class MedM : MonoBehaviour
{
    // PUBLIC
    public static bool ready;
    /// <summary>
    /// breathcount starts at -1; MediControl also sets it to -1 in its Start.
    /// </summary>
    public static int breathcount = -1; public static bool isPressed;
    public static int countcorrect;
    public static float concentration;
    public static int level;
    public static bool sound = true, music;
    public static Color headColor;
    public static float r, g, b;
    public static AudioSource aud;
    public AudioSource musicSource;
    public AudioClip[] muse;
    private int scrShtNr;

    void Awake()
    {        
    }

    void Start()
    {
        aud = GetComponent<AudioSource>();
        CheckScrshtNr();
    }

    void Update()
    {
        CaptureScreen();
    }

    private void CaptureScreen()
    {
        if (Input.GetKeyUp(KeyCode.F11))
        {
            ScreenCapture.CaptureScreenshot("Scrsht-CYTARIA-Zazen-" + scrShtNr + ".png");
            scrShtNr++;
        }
    }

    private void CheckScrshtNr()
    {
        while (true)
        {
            string fileName = "Scrsht-CYTARIA-Zazen-" + scrShtNr + ".png";
            if (System.IO.File.Exists(fileName)) scrShtNr++;
            else { Debug.Log("ScrSht Nr set to: " + scrShtNr); break; }
        }
    }
}
