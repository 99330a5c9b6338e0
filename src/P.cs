/*
 * Keeps progress in static fields that outlive scene loads: Awake resets them through LevelStart
 * and marks its object to survive loading. The constants index the five-entry level array, as in
 * P.level[P.MEDI].
 */
using UnityEngine;

public class P : MonoBehaviour
{
    public const int SWEEP = 0, ZG = 1, GONG = 2, MEDI = 3, KINHIN = 4;
    public static bool demo;
    public static int[] level;
    public static int scene, lastScene, success, successAll; public static float successBit;
    public static string rank;
    public static int storyNr, storyAmount;
    public static bool again;
    public static float fadeSpeed = 0.8f; public static Color fadeColor = Color.black;

    void Awake()
    {
        LevelStart();
        DontDestroyOnLoad(gameObject);
    }

    public static void LevelStart()
    {
        level = new int[5];
        scene = 0; lastScene = 0; successAll = 0; successBit = 0; storyNr = 0; storyAmount = 4;
    }
}
