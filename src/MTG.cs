using System;
using UnityEngine;

public class MTG : MonoBehaviour
{
    // PUBLIC
    /// <summary>
    /// Indices into stats: the three main bars first, then hunger; leaves sit at 10.
    /// </summary>
    public const int KARMA = 0, HEALTH = 1, CHI = 2, HUNGER = 3, OVEREATEN = 4, HUNGERABS = 5, AWARE = 6, KUDDLE = 7, LEAVES = 10;
    public static float[] stats = new float[11];
    /// <summary>
    /// 0 while the monk is present; 1 gone for food, stat + 2 gone for that stat.
    /// </summary>
    public static int absent;
    public static int[] savedTime = new int[6];
    public static int[] lastMeal = new int[6];
    public static DateTime lMeal;
    public static int timeScale = 1, audios = 1;
    public static bool sound = true, testing, oldUI, rotate;
    public static int level;
    public static int sayHiTimes;
}
