/*
 * Persists the pet's stats and timestamps in PlayerPrefs and advances them by the real time that
 * passed between sessions. Start loads everything with the current time as the default timestamp,
 * so a first run sees no elapsed time, then runs CalculateTime once. Update repeats that every 60
 * seconds; OnApplicationPause saves on pause and recalculates on resume. CalculateTime scales
 * elapsed minutes by the time scale, then either works toward ending an absent phase or decays and
 * grows the stats. UpdateLevel then maps awareness to a level name, a cloth colour and a level-up
 * effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TGSaving : MonoBehaviour
{
    public TGStats tGStats;
    public TGSounds tGSounds;
    public Text minSinceLast;
    public Text minPlayed;
    public Text level;
    public int oldLevel;
    public Material cloth;
    public float min;
    /// <summary>
    /// saved is the last moment time was accounted for. CalculateTime measures from it and moves it
    /// to now.
    /// </summary>
    DateTime now;
    DateTime saved;
    public Transform sun;
    /// <summary>
    /// The next Time.time at which Update recalculates. The first run comes at 10 seconds, later
    /// ones every 60.
    /// </summary>
    float updateTime = 10;
    public SpawnLeaf spawnLeaf;
    public ParticleSystem shockwave;
    public bool AppStarted;

    void Awake()
    {


    }
    void Start()
    {
        MTG.savedTime[0] = PlayerPrefs.GetInt("Year", DateTime.Now.Year);
        MTG.savedTime[1] = PlayerPrefs.GetInt("Month", DateTime.Now.Month);
        MTG.savedTime[2] = PlayerPrefs.GetInt("Day", DateTime.Now.Day);
        MTG.savedTime[3] = PlayerPrefs.GetInt("Hour", DateTime.Now.Hour);
        MTG.savedTime[4] = PlayerPrefs.GetInt("Minute", DateTime.Now.Minute);
        MTG.savedTime[5] = PlayerPrefs.GetInt("Second", DateTime.Now.Second);

        MTG.lastMeal[0] = PlayerPrefs.GetInt("LastMealYear", DateTime.Now.Year);
        MTG.lastMeal[1] = PlayerPrefs.GetInt("LastMealMonth", DateTime.Now.Month);
        MTG.lastMeal[2] = PlayerPrefs.GetInt("LastMealDay", DateTime.Now.Day);
        MTG.lastMeal[3] = PlayerPrefs.GetInt("LastMealHour", DateTime.Now.Hour);
        MTG.lastMeal[4] = PlayerPrefs.GetInt("LastMealMinute", DateTime.Now.Minute);
        MTG.lastMeal[5] = PlayerPrefs.GetInt("LastMealSecond", DateTime.Now.Second);

        // lMeal drives the weight-loss check in CalculateTime.
        MTG.lMeal = new DateTime(MTG.lastMeal[0], MTG.lastMeal[1], MTG.lastMeal[2], MTG.lastMeal[3], MTG.lastMeal[4], MTG.lastMeal[5]);


        MTG.stats[MTG.KARMA] = PlayerPrefs.GetFloat("Karma", 300);
        MTG.stats[MTG.HEALTH] = PlayerPrefs.GetFloat("Health", 300);
        MTG.stats[MTG.CHI] = PlayerPrefs.GetFloat("Chi", 0);
        MTG.stats[MTG.HUNGER] = PlayerPrefs.GetFloat("Hunger", 0);
        MTG.stats[MTG.OVEREATEN] = PlayerPrefs.GetFloat("OverEaten", 0);
        MTG.stats[MTG.HUNGERABS] = PlayerPrefs.GetFloat("HungerAbs", 0);
        MTG.stats[MTG.AWARE] = PlayerPrefs.GetFloat("Awareness", 0);
        MTG.stats[MTG.KUDDLE] = PlayerPrefs.GetFloat("Kuddle", 0);
        // Leaves that were never saved start at a random 10 to 39.
        MTG.stats[MTG.LEAVES] = PlayerPrefs.GetFloat("Leaves", UnityEngine.Random.Range(10, 40));

        MTG.timeScale = PlayerPrefs.GetInt("timeScale", 1);
        MTG.audios = PlayerPrefs.GetInt("audios", 1);
        // audios is the stored form of the sound flag, with 1 meaning on.
        if (MTG.audios == 1) { MTG.sound = true; } else { MTG.sound = false; }

        now = DateTime.Now;
        Debug.Log(now);
        saved = new DateTime(MTG.savedTime[0], MTG.savedTime[1], MTG.savedTime[2], MTG.savedTime[3], MTG.savedTime[4], MTG.savedTime[5]);
        Debug.Log("Now: " + now + " Hour: " + now.Hour + " Seconds: " + (int)now.Subtract(saved).TotalSeconds + " Minutes: " + (int)now.Subtract(saved).TotalMinutes
            + " Hours: " + (int)now.Subtract(saved).TotalHours
            + " Days: " + (int)now.Subtract(saved).TotalDays);
        minSinceLast.text = "Min since last Play: " + now.Subtract(saved).TotalMinutes.ToString("F0");

        // Taken before CalculateTime so that a level change earned while away plays the level-up
        // effect.
        oldLevel = LevelCount();

        CalculateTime();
        UpdateLevel();
        tGStats.UpdateStats();

        Debug.Log("Testing: " + MTG.testing);
        if (MTG.testing)
        {
            Debug.Log("TimeFactor: " + MTG.timeScale);
           
        }

        AppStarted = true;
    }

    void Update()
    {
        // The t key toggles testing, which shows the two debug text fields and enables the r-key
        // reset in TestStats.
        if (Input.GetKeyUp("t"))
        {
            MTG.testing = !MTG.testing;
            if (MTG.testing)
            {
                minPlayed.enabled = true;
                minSinceLast.enabled = true;
            }
            else if (!MTG.testing)
            {
                minPlayed.enabled = false;
                minSinceLast.enabled = false;
            }
        }

        if (MTG.testing) TestStats();

        // Time.time counts from startup, so catch-up runs once a minute while playing.
        if (Time.time > updateTime)
        {

            updateTime = Time.time + 60f;
            CalculateTime();
            UpdateLevel();
        }
        if (MTG.testing) minPlayed.text = "Playtime Minutes: " + (Time.time / 60).ToString("F0");

        

    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("Pause Status: " + pauseStatus);
        if (pauseStatus)
        {
            SaveStats();
        }

        if (!pauseStatus)
        {
            // Resume only recalculates once Start has loaded saved and the stats.
            if (AppStarted)
            {
                CalculateTime();
                UpdateLevel();
            }
        }
    }

    void SaveStats()
    {
        // The save time is written as now, so the next load measures the absence from this moment.
        PlayerPrefs.SetInt("Year", DateTime.Now.Year);
        PlayerPrefs.SetInt("Month", DateTime.Now.Month);
        PlayerPrefs.SetInt("Day", DateTime.Now.Day);
        PlayerPrefs.SetInt("Hour", DateTime.Now.Hour);
        PlayerPrefs.SetInt("Minute", DateTime.Now.Minute);
        PlayerPrefs.SetInt("Second", DateTime.Now.Second);

        PlayerPrefs.SetInt("LastMealYear", MTG.lMeal.Year);
        PlayerPrefs.SetInt("LastMealMonth", MTG.lMeal.Month);
        PlayerPrefs.SetInt("LastMealDay", MTG.lMeal.Day);
        PlayerPrefs.SetInt("LastMealHour", MTG.lMeal.Hour);
        PlayerPrefs.SetInt("LastMealMinute", MTG.lMeal.Minute);
        PlayerPrefs.SetInt("LastMealSecond", MTG.lMeal.Second);

        PlayerPrefs.SetFloat("Karma", MTG.stats[MTG.KARMA]);
        PlayerPrefs.SetFloat("Health", MTG.stats[MTG.HEALTH]);
        PlayerPrefs.SetFloat("Chi", MTG.stats[MTG.CHI]);
        PlayerPrefs.SetFloat("Hunger", MTG.stats[MTG.HUNGER]);
        PlayerPrefs.SetFloat("OverEaten", MTG.stats[MTG.OVEREATEN]);
        PlayerPrefs.SetFloat("HungerAbs", MTG.stats[MTG.HUNGERABS]);
        PlayerPrefs.SetFloat("Awareness", MTG.stats[MTG.AWARE]);
        PlayerPrefs.SetFloat("Kuddle", MTG.stats[MTG.KUDDLE]);
        PlayerPrefs.SetFloat("Leaves", MTG.stats[MTG.LEAVES]);
        PlayerPrefs.SetInt("timeScale", MTG.timeScale);
        PlayerPrefs.SetInt("audios", MTG.audios);
    }

    //if the game is closed.
    void OnDisable()
    {
        SaveStats();
    }

    //for when the game is reopened.
    public void CalculateTime()
    {
        // The sun is hidden from 22:00 through 05:59; this check runs even when no time has
        // passed.
        now = DateTime.Now;
        if (now.Hour >= 22 || now.Hour <= 5) { sun.gameObject.SetActive(false); } else { sun.gameObject.SetActive(true); }

        float minSinc = (float)now.Subtract(saved).TotalMinutes * MTG.timeScale;
        // Returns early when no time has passed or the clock went back, and saved stays unchanged
        // then.
        if (minSinc <= 0) return;

        saved = DateTime.Now;
        // While MTG.absent is set, normal decay stops and only negative values are refilled.
        if (MTG.absent > 0)
        {
            Debug.Log("Absent: " + MTG.absent);
            // A negative HUNGERABS rises 0.001 per scaled minute. From -1.5, a little over 400
            // minutes passes -1.1; it is then set to -0.8 and the absent phase ends.
            if (MTG.stats[MTG.HUNGERABS] < 0) { MTG.stats[MTG.HUNGERABS] += (minSinc * 0.001f); if (MTG.stats[MTG.HUNGERABS] > -1.1) { MTG.stats[MTG.HUNGERABS] = -0.8f; MTG.absent = 0; tGStats.ExecuteAbsent(); } }
            for (int i = 0; i < 3; i++)
            {
                if (MTG.stats[i] < 0)
                {
                    MTG.stats[i] += minSinc * 3;
                    // Absent values 2 to 4 name which of stats 0 to 2 must turn positive to end
                    // the phase. For example, absent 3 ends once stats[1] climbs above 0 under the
                    // +3 per minute refill, and any remaining negatives in the group are then set
                    // to 0.
                    if (MTG.absent > 1 && MTG.stats[MTG.absent - 2] > 0) { MTG.absent = 0; tGStats.ExecuteAbsent(); for (int n = 0; n < 3; n++) { if (MTG.stats[n] < 0) { MTG.stats[n] = 0; } } }

                }

            }
            tGStats.UpdateStats();
        }
        else
        {
            //increases leaves over time.
            MTG.stats[MTG.LEAVES] += minSinc * UnityEngine.Random.Range(0.1f,0.5f);
            // Leaves are capped at 300 before their health cost is taken.
            if (MTG.stats[MTG.LEAVES] > 300) MTG.stats[MTG.LEAVES] = 300;
            // The health loss below scales with the leaf count. For example, 100 leaves over 30
            // minutes take 30 health (100 × 30 × 0.01).
            spawnLeaf.UpdateLeaves();

            //decreases karma over time(x0.3).
            MTG.stats[MTG.KARMA] -= minSinc * 0.3f;
            // if Chi is Enlightened Health Fills.
            if (MTG.stats[MTG.CHI] >= 540) { if (MTG.stats[MTG.HEALTH] < 0) MTG.stats[MTG.HEALTH] = 0; MTG.stats[MTG.HEALTH] += 60; }
            // decreases Health according to leaves on the money.
            MTG.stats[MTG.HEALTH] -= MTG.stats[MTG.LEAVES] * minSinc * 0.01f;
            if (MTG.stats[MTG.LEAVES] > 300) { MTG.stats[MTG.LEAVES] = 300; }

            //decreases hunger(x1) and if there aint hungry, supplements for what was eaten above the amount for not being hungry.
            MTG.stats[MTG.HUNGER] -= minSinc;
            // OVEREATEN only runs down while hunger is still positive, and it is cleared once
            // hunger reaches 0.
            if (MTG.stats[MTG.HUNGER] <= 0)
            {
                MTG.stats[MTG.OVEREATEN] = 0;
            }
            else
            {
                MTG.stats[MTG.OVEREATEN] -= minSinc;
            }

            //if over 24 hours without food, loosing weight
            float minSinceLastMeal = (float)now.Subtract(MTG.lMeal).TotalMinutes;
            Debug.Log("Last Meal: " + MTG.lMeal);
            Debug.Log("Minutes since Last Meal: " + minSinceLastMeal);
            // minSinceLastMeal is real minutes, compared after scaling. At scale 1, 2000 minutes
            // since the meal gives one pass (2000 − 1440 = 560): it costs 0.1 HUNGERABS, adds 120
            // health and resets lMeal to now. At 3000 or more scaled minutes, this block is
            // skipped entirely.
            if (minSinceLastMeal * MTG.timeScale < 3000)
            {
                while (minSinceLastMeal * MTG.timeScale >= 1440)
                {
                    minSinceLastMeal -= 24 * 60;
                    MTG.stats[MTG.HUNGERABS] -= 0.1f;
                    MTG.stats[MTG.HEALTH] += 120;
                    Debug.Log("Got THINNER: " + MTG.stats[MTG.HUNGERABS]);
                    MTG.lMeal = DateTime.Now;
                    tGStats.UpdateStats();
                };
            }

            //increases awareness(x0.005) if enlightened enough.
            if (minSinc < 60)
            {
                // For short gaps awareness grows in proportion; chi 300 over 30 minutes adds 300 ×
                // 0.5 × 0.005 = 0.75.
                if (MTG.stats[MTG.CHI] > 0)
                {
                    MTG.stats[MTG.AWARE] += MTG.stats[MTG.CHI] * (minSinc / 60) * 0.005f;
                }
            }
            else
            {
                // For an hour or more, each pass adds the full chi × 0.005, once per 60 minutes.
                // It stops when either the minutes or a copy of chi, lowered 60 per pass, runs
                // out. For example, 150 minutes with chi 100 runs twice and adds 1.0.
                for (float min = minSinc, chi = MTG.stats[MTG.CHI]; min > 0 && chi > 0; min -= 60, chi -= 60)
                {
                    MTG.stats[MTG.AWARE] += MTG.stats[MTG.CHI] * 0.005f;
                }
            }

            //decreases chi over time(x1.00).
            MTG.stats[MTG.CHI] -= minSinc;

            //decreases kuddle during the absence(x2).
            MTG.stats[MTG.KUDDLE] -= 2 * minSinc;

            // CalculateAbsent runs after all decay so it sees the final values; then the level and
            // display are refreshed.
            tGStats.CalculateAbsent();
            UpdateLevel();
            tGStats.UpdateStats();
        }
    }

    public void TestStats()
    {
        if (Input.GetKeyUp("r"))
        {
            // Clears indices 0..9, redrawing after each one; the leaves are cleared after.
            for (int i = 0; i < 10; i++)
            {
                MTG.stats[i] = 0;
                tGStats.UpdateStats();
                UpdateLevel();
            }
            MTG.stats[MTG.LEAVES] = 0;
        }
    }

    public void UpdateLevel()
    {
        MTG.level = LevelCount();
        level.text = LevelNaming();
        cloth.color = LevelColoring();
        // A level change in either direction plays the shockwave and, with sound on, the blow clip
        // through the TGSounds audio source.
        if (oldLevel != MTG.level)
        {
            shockwave.Play();
            if (MTG.sound)
            {
                tGSounds.aud.clip = tGSounds.blow;
                tGSounds.aud.Play();
            }
            oldLevel = MTG.level;
        }
        
    }

    int LevelCount()
    {
        // Awareness thresholds in ascending order; for example, 25 gives level 3, and 100000 or
        // more gives 23.
        if (MTG.stats[MTG.AWARE] < 4) return 0;
        else if (MTG.stats[MTG.AWARE] < 10) return 1;
        else if (MTG.stats[MTG.AWARE] < 20) return 2;
        else if (MTG.stats[MTG.AWARE] < 35) return 3;
        else if (MTG.stats[MTG.AWARE] < 60) return 4;
        else if (MTG.stats[MTG.AWARE] < 80) return 5;
        else if (MTG.stats[MTG.AWARE] < 120) return 6;
        else if (MTG.stats[MTG.AWARE] < 200) return 7;
        else if (MTG.stats[MTG.AWARE] < 300) return 8;
        else if (MTG.stats[MTG.AWARE] < 420) return 9;
        else if (MTG.stats[MTG.AWARE] < 550) return 10;
        else if (MTG.stats[MTG.AWARE] < 700) return 11;
        else if (MTG.stats[MTG.AWARE] < 830) return 12;
        else if (MTG.stats[MTG.AWARE] < 1000) return 13;
        else if (MTG.stats[MTG.AWARE] < 1200) return 14;
        else if (MTG.stats[MTG.AWARE] < 1400) return 15;
        else if (MTG.stats[MTG.AWARE] < 1450) return 16;
        else if (MTG.stats[MTG.AWARE] < 1500) return 17;
        else if (MTG.stats[MTG.AWARE] < 1800) return 18;
        else if (MTG.stats[MTG.AWARE] < 2300) return 19;
        else if (MTG.stats[MTG.AWARE] < 5000) return 20;
        else if (MTG.stats[MTG.AWARE] < 10000) return 21;
        else if (MTG.stats[MTG.AWARE] < 100000) return 22;

        return 23;

    }
    public string LevelNaming()
    {
        // Level 23, and anything outside 0 to 22, reads as Nobody.
        if (MTG.level == 0) return "Candidate"; else if (MTG.level == 1) return "Apprentice"; else if (MTG.level == 2) return "Novice"; else if (MTG.level == 3) return "Seeker"; else if (MTG.level == 4) return "Finder"; else
          if (MTG.level == 5) return "Disciple"; else if (MTG.level == 6) return "Kitchen Ancillary"; else if (MTG.level == 7) return "Chef"; else if (MTG.level == 8) return "Maitre d'"; else if (MTG.level == 9) return "Magician"; else
          if (MTG.level == 10) return "Warrior of Light"; else if (MTG.level == 11) return "Jedi"; else if (MTG.level == 12) return "Temple Head"; else if (MTG.level == 13) return "Lama"; else if (MTG.level == 14) return "Guru"; else
          if (MTG.level == 15) return "National Champion"; else if (MTG.level == 16) return "Jedi Master"; else if (MTG.level == 17) return "Ascended Master"; else if (MTG.level == 18) return "Supreme Master"; else if (MTG.level == 19) return "Arhat"; else
          if (MTG.level == 20) return "Bodhisattva"; else if (MTG.level == 21) return "Buddha"; else if (MTG.level == 22) return "Devi";
        else return "Nobody";
    }

    public Color LevelColoring()
    {
        // Colour bands: 0–2 black, 3–4 gray, 5–8 red, 9–11 cyan, 12–15 yellow, 16–18 green, 19–20
        // blue, 21 magenta, 22 and up white.
        if (MTG.level < 3) return Color.black;
        else if (MTG.level < 5) return Color.gray;
        else if (MTG.level < 9) return Color.red;
        else if (MTG.level < 12) return Color.cyan;
        else if (MTG.level < 16) return Color.yellow;
        else if (MTG.level < 19) return Color.green;
        else if (MTG.level < 21) return Color.blue;
        else if (MTG.level < 22) return Color.magenta;
        return Color.white;
    }
}
