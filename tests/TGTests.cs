/*
 * Exercises the care scene of the monk: the intro and buttons, eating, meditating, cleaning and
 * greeting, stroking the monk and the pet, the stats display, typed cheat codes, saving on quit
 * and applying the time away on the next run, absences, and the hour-based sky, sound and pet
 * walks. Tests read and set the static stats array on MTG by index constants, and runs are chained
 * by passing g.Folder to a new Game so the next run loads what the quit saved. Ago writes a past
 * time into PlayerPrefs between runs to simulate minutes away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TGTests
{
    /// <summary>A run whose intro has faded and whose buttons are shown.</summary>
    static Game Ready(string folder = null) => new Game("SceneTG", folder).Do("wait 5");

    /// <summary>Writes the saved time (or, with a prefix, the last meal) as that many minutes ago.</summary>
    static void Ago(double minutes, string prefix = "")
    {
        // A negative argument gives a time in the future, which is how the last test sets the
        // clock back.
        var t = DateTime.Now.AddMinutes(-minutes);
        foreach (var (k, v) in new[] { ("Year", t.Year), ("Month", t.Month), ("Day", t.Day), ("Hour", t.Hour), ("Minute", t.Minute), ("Second", t.Second) })
            PlayerPrefs.SetInt(prefix + k, v);
    }

    /// <summary>Moves the pointer to and fro over a point, every frame.</summary>
    static void Stroke(Game g, Vector3 p, float seconds)
    {
        // The number of frames is seconds divided by 0.02, so 3.5 s gives 175 frames; x alternates
        // between p.x and p.x + 10 so the pointer moves on every frame while staying over the
        // point.
        for (int i = 0; i < seconds / 0.02f; i++) g.Do($"mouse {p.x + i % 2 * 10:0} {p.y:0}", "wait 0.02");
    }

    static TGAnim Monk(Game g) => g.Get<TGAnim>("Monk");

    [Fact]
    public void FirstStartFadesTheIntroThenShowsTheButtonsAndRanksByAwareness()
    {
        // At 0.9 s the intro text is still invisible, karma and health start near 300, and the
        // leaf count between 10 and 40 matches the number of leaf objects.
        var g = new Game("SceneTG").Do("wait 0.9");
        var intro = g.Get<Text>("CommentText").canvasRenderer;
        Assert.Equal(0f, intro.GetAlpha());
        Assert.InRange(MTG.stats[MTG.KARMA], 299.9f, 300f);
        Assert.InRange(MTG.stats[MTG.HEALTH], 299.9f, 300f);
        Assert.InRange(MTG.stats[MTG.LEAVES], 10f, 40f);
        Assert.Equal((int)MTG.stats[MTG.LEAVES], g.Find("Leaves").transform.childCount);
        // Fade timeline: fully shown at 2.9 s and still no buttons, fading at 3.4 s, and all four
        // buttons shown by 4.9 s, with the rank Candidate and a black robe.
        g.Do("wait 2");
        Assert.Equal(1f, intro.GetAlpha());
        Assert.False(g.Find("ButtonEat").activeSelf);
        g.Do("wait 0.5");
        Assert.InRange(intro.GetAlpha(), 0.1f, 0.99f);
        Assert.False(g.Find("ButtonHi").activeSelf);
        g.Do("wait 1.5");
        Assert.True(new[] { "ButtonEat", "ButtonMedi", "ButtonClean", "ButtonHi" }.All(b => g.Find(b).activeSelf));
        Assert.Equal("Candidate", g.Get<Text>("Level").text);
        Assert.Equal(Color.black, g.Get<TGSaving>("Saving").cloth.color);

        // Full chi over ten hours away raises awareness to 30: a new rank, robe and shockwave.
        g.Do("type CheatInput pmFull", "quit");
        Ago(600);
        // The saved folder is passed on, so this run loads what the quit wrote plus the ten hours
        // written by Ago.
        g = new Game("SceneTG", g.Folder).Do("wait 0.1");
        Assert.Equal(30f, MTG.stats[MTG.AWARE], 3);
        Assert.Equal("Seeker", g.Get<Text>("Level").text);
        Assert.Equal(Color.gray, g.Get<TGSaving>("Saving").cloth.color);
        Assert.True(g.Get<ParticleSystem>("Shockwave").isPlaying);
    }

    [Fact]
    public void EatingFeedsTheHungryMonkThenRefusesMoreAndMore()
    {
        // A hungry monk eats: hunger becomes 300, karma and health rise by 60 to 360, the last
        // meal time is set to now and he sits to eat.
        var g = Ready().Do("click ButtonEat", "wait 1.1");
        Assert.Equal(300f, MTG.stats[MTG.HUNGER], 0);
        Assert.InRange(MTG.stats[MTG.KARMA], 359.9f, 360f);
        Assert.InRange(MTG.stats[MTG.HEALTH], 359.9f, 360f);
        Assert.InRange((DateTime.Now - MTG.lMeal).TotalSeconds, 0, 5);
        Assert.True(g.Printed("Called Ended Sit"));
        Assert.True(g.Find("SkirtSit").activeSelf);
        Assert.Equal("SitEat", g.Get<Animator>("MonkModel").currentState);

        // Five seconds later he refuses: chi drops to -60, karma still rises by 60 to 420, and 120
        // is added to the overeaten stat.
        g.Do("wait 5", "click ButtonEat", "wait 0.1");
        Assert.Equal(TGAnim.SITNOEAT, Monk(g).state);
        Assert.InRange(MTG.stats[MTG.CHI], -60.1f, -60f);
        Assert.InRange(MTG.stats[MTG.KARMA], 419.9f, 420f);
        Assert.Equal(120f, MTG.stats[MTG.OVEREATEN], 0);

        // A further forced meal takes health from 360 back to 300, sets the hunger absence stat to
        // 0.1 and brings overeaten to 240.
        g.Do("wait 7.5", "click ButtonEat", "wait 0.1");
        Assert.InRange(MTG.stats[MTG.HEALTH], 299.9f, 300f);
        Assert.Equal(0.1f, MTG.stats[MTG.HUNGERABS], 3);
        Assert.Equal(240f, MTG.stats[MTG.OVEREATEN], 0);

        // At that point he refuses outright: overeaten stays at 240 while karma reaches 480.
        g.Do("wait 7.5", "click ButtonEat", "wait 0.1");
        Assert.Equal(TGAnim.NO, Monk(g).state);
        Assert.Equal(240f, MTG.stats[MTG.OVEREATEN], 0);
        Assert.InRange(MTG.stats[MTG.KARMA], 479.9f, 480f);
    }

    [Fact]
    public void MeditationCleaningAndGreetingEachWaitForTheActionBefore()
    {
        // Eat and Hi, clicked in the same frame as Medi, are ignored: only chi rises to 60, and
        // health, karma and hunger are unchanged.
        var g = Ready().Do("click ButtonMedi", "wait 1.1", "click ButtonEat", "click ButtonHi");
        Assert.Equal(60f, MTG.stats[MTG.CHI], 0);
        Assert.InRange(MTG.stats[MTG.HEALTH], 299.9f, 300f);
        Assert.InRange(MTG.stats[MTG.KARMA], 299.9f, 300f);
        Assert.True(MTG.stats[MTG.HUNGER] <= 0);
        Assert.Contains(g.Get<Animator>("MonkModel").currentState, new[] { "SitMedi", "SitGong" });

        // Cleaning after the meditation stands him up to sweep with the stick, and the pet goes
        // into state 16.
        g.Do("wait 5", "click ButtonClean", "wait 1.1");
        Assert.True(g.Printed("Called Ended Stand"));
        Assert.Equal("Sweep", g.Get<Animator>("MonkModel").currentState);
        Assert.True(g.Find("Stick").activeSelf);
        Assert.Equal(16, g.Get<TGDharmaKit>("DharmaKit").state);

        // Greeting counts one greeting and adds 10 karma.
        g.Do("wait 5", "click ButtonHi", "wait 0.1");
        Assert.Equal(TGAnim.SAYHI, Monk(g).state);
        Assert.Equal(1, MTG.sayHiTimes);
        Assert.InRange(MTG.stats[MTG.KARMA], 309.9f, 310f);

        // With the leaves cleared by pmLeaves there is nothing to clean, so the request is
        // refused.
        g.Do("wait 5", "type CheatInput pmLeaves", "click ButtonClean", "wait 0.1");
        Assert.Equal(TGAnim.NO, Monk(g).state);
    }

    [Fact]
    public void StrokingTheMonkMovesKarmaUntilHeRefusesAndStrokingThePetSendsItOff()
    {
        var g = Ready();
        // The point (0, 1, 1) in the world is projected to the screen, where the stroke passes
        // over the monk.
        var monk = Camera.main.WorldToScreenPoint(new Vector3(0, 1, 1));
        // Three and a half seconds of stroking put him in the cuddle state and add 30 karma.
        Stroke(g, monk, 3.5f);
        Assert.Equal(TGAnim.KUDDLE, Monk(g).state);
        Assert.InRange(MTG.stats[MTG.KARMA], 329.9f, 330f);
        // A long stroke raises the cuddle stat to 30 or more; after a second's pause, further
        // stroking is refused and costs 30 karma.
        Stroke(g, monk, 28);
        Assert.True(MTG.stats[MTG.KUDDLE] >= 30);
        float karma = MTG.stats[MTG.KARMA];
        g.Do("wait 1");
        Stroke(g, monk, 3.5f);
        Assert.Equal(TGAnim.KUDDLENO, Monk(g).state);
        Assert.Equal(karma - 30, MTG.stats[MTG.KARMA], 1);

        // The pointer is moved off and left three seconds so the pet is calm before being stroked.
        g.Do("mouse 0 0", "wait 3");
        var pet = g.Get<TGDharmaKit>("DharmaKit");
        Assert.NotEqual(pet.RUN, pet.state);
        // Three frames over a point 0.15 above the pet are enough to send it running or shaking.
        Stroke(g, Camera.main.WorldToScreenPoint(pet.transform.position + Vector3.up * 0.15f), 0.06f);
        Assert.Contains(pet.state, new[] { pet.RUN, pet.SHAKE });
    }

    [Fact]
    public void StatsButtonSwitchesBarsAndSymbolsAndTShowsTheReadouts()
    {
        // The first click on the stats button swaps the two symbol images and shows five karma
        // points; the second swaps them back and hides every point.
        var g = new Game("SceneTG").Do("wait 0.1", "click ButtonStats");
        Assert.False(g.Get<Image>("StatSymbol1").enabled);
        Assert.True(g.Get<Image>("StatSymbol2").enabled);
        Assert.Equal(5, g.Get<TGStats>("Stats").pointKarma.Count(p => p.gameObject.activeSelf));
        g.Do("click ButtonStats");
        Assert.True(g.Get<Image>("StatSymbol1").enabled);
        Assert.DoesNotContain(g.Get<TGStats>("Stats").pointKarma, p => p.gameObject.activeSelf);

        var readouts = new[] { "KarmaText", "LeavesText", "KuddleText", "MinPlayed", "MinSinceLast" };
        // T toggles all five text readouts together.
        g.Do("press T");
        Assert.True(readouts.All(r => g.Get<Text>(r).enabled));
        g.Do("press T");
        Assert.DoesNotContain(readouts, r => g.Get<Text>(r).enabled);
    }

    [Fact]
    public void CheatCodesTypedIntoTheFieldSetTheirStats()
    {
        // Each entry pairs a typed code with a check on the stats that it must leave behind.
        var codes = new (string code, Func<bool> done)[]
        {
            ("Aid", () => MTG.stats.Take(3).All(s => s == 100) && MTG.stats[MTG.HUNGERABS] == 0),
            ("pmReset", () => MTG.stats.All(s => s == 0)),
            ("pmFlex", () => MTG.stats.Take(3).All(s => s == 0) && MTG.stats[MTG.LEAVES] >= 10),
            ("pmLeaves", () => MTG.stats[MTG.LEAVES] == 0 && MTG.stats[MTG.KARMA] > 0),
            ("pmAware", () => MTG.stats[MTG.AWARE] == 0),
            ("pmFull", () => MTG.stats.Take(3).All(s => s == 600)),
            ("pmTime01", () => MTG.timeScale == 1),
            ("pmTime10", () => MTG.timeScale == 10),
            ("pmTime60", () => MTG.timeScale == 60),
            ("pmSound", () => !MTG.sound),
        };
        // The unknown code pmNothing, paired with null, must change nothing.
        foreach (var (code, done) in codes.Append(("pmNothing", null)))
        {
            // A fresh run per code, preset to non-default awareness, hunger absence and time
            // scale, so a reset or a change of scale shows in the check.
            var g = new Game("SceneTG").Do("wait 0.1");
            MTG.stats[MTG.AWARE] = 5; MTG.stats[MTG.HUNGERABS] = -0.5f; MTG.timeScale = 5;
            var before = MTG.stats.ToArray();
            g.Do("type CheatInput " + code);
            if (done != null) Assert.True(done(), code);
            else Assert.True(before.SequenceEqual(MTG.stats) && MTG.timeScale == 5 && MTG.sound, code);
        }
    }

    [Fact]
    public void QuittingSavesAndTheNextRunAppliesTheMinutesAway()
    {
        // Pausing already saves, with karma near 300.
        var g = new Game("SceneTG").Do("wait 0.1", "pause on");
        Assert.InRange(PlayerPrefs.GetFloat("Karma"), 299.9f, 300f);
        g.Do("quit");
        float leaves = PlayerPrefs.GetFloat("Leaves");
        // Thirty minutes away with the last meal 1500 minutes ago: karma falls by 9, hunger and
        // chi by 30, the cuddle stat by 60, and between 3 and 15 leaves are added.
        Ago(30);
        Ago(1500, "LastMeal");
        g = new Game("SceneTG", g.Folder).Do("wait 0.1");
        Assert.InRange(MTG.stats[MTG.KARMA], 290.9f, 291f);
        Assert.InRange(MTG.stats[MTG.HUNGER], -30.1f, -30f);
        Assert.InRange(MTG.stats[MTG.CHI], -30.1f, -30f);
        Assert.InRange(MTG.stats[MTG.KUDDLE], -60.2f, -60f);
        Assert.InRange(MTG.stats[MTG.LEAVES], leaves + 3, leaves + 15.1f);
        // Health is expected to be 420 minus 0.3 per leaf, for example 411 with 30 leaves.
        Assert.InRange(MTG.stats[MTG.HEALTH] - (420 - MTG.stats[MTG.LEAVES] * 0.3f), -0.2f, 0.1f);
        Assert.Equal(-0.1f, MTG.stats[MTG.HUNGERABS], 3);
        Assert.True(g.Printed("Got THINNER"));
        // A long gap since the last meal sets the hunger absence stat to -0.1 and makes him
        // thinner, with the figure scaled to 0.95.
        Assert.Equal(0.95f, g.Find("Figure").transform.localScale.x, 3);

        // Four days away: the leaves pile up, health sinks below -4320 and he leaves his letter.
        g.Do("quit");
        Ago(5760);
        Ago(5760, "LastMeal");
        g = new Game("SceneTG", g.Folder).Do("wait 0.1");
        Assert.Equal(3, MTG.absent);
        // After four days health is exactly -480, he is absent in state 3 with the figure hidden,
        // and 300 leaf objects lie on the ground.
        Assert.Equal(-480f, MTG.stats[MTG.HEALTH]);
        Assert.False(g.Find("Figure").activeSelf);
        Assert.Contains("my health is deteriorating", g.Get<Text>("AbsentText").text);
        Assert.Equal(-0.1f, MTG.stats[MTG.HUNGERABS], 3);
        Assert.Equal(300, g.Find("Leaves").transform.childCount);

        // A clock set back changes nothing.
        g.Do("quit");
        // The saved time is thirty minutes ahead of now, and health stays at -480.
        Ago(-30);
        g = new Game("SceneTG", g.Folder).Do("wait 0.1");
        Assert.Equal(-480f, MTG.stats[MTG.HEALTH]);
    }

    [Fact]
    public void AHungerAbsenceEndsWithTimeAndTheBarsKeepRecovering()
    {
        // Time runs sixty times faster, and a saved hunger absence of -1.1005 with one minute away
        // makes him absent for starving.
        var g = new Game("SceneTG").Do("wait 0.1", "type CheatInput pmTime60", "quit");
        PlayerPrefs.SetFloat("HungerAbs", -1.1005f);
        Ago(1);
        g = new Game("SceneTG", g.Folder).Do("wait 0.1");
        Assert.Equal(1, MTG.absent);
        Assert.Contains("I'm starving", g.Get<Text>("AbsentText").text);
        Assert.False(g.Find("Figure").activeSelf);
        float chi = MTG.stats[MTG.CHI];
        Assert.True(chi < 0);
        // The real clock is moved on by more than a second, then ten game seconds end the absence:
        // the figure returns, the hunger absence stat is -0.8 and chi has recovered by more than
        // 3.
        System.Threading.Thread.Sleep(1100);
        g.Do("wait 10");
        Assert.Equal(0, MTG.absent);
        Assert.True(g.Find("Figure").activeSelf);
        Assert.Equal(-0.8f, MTG.stats[MTG.HUNGERABS]);
        Assert.True(MTG.stats[MTG.CHI] > chi + 3);
        Assert.False(g.Printed("Error"), string.Join("\n", g.Lines.Where(l => l.StartsWith("Error"))));
    }

    [Fact]
    public void SoundsSunMoonTantienAndPetFollowTheHourAwarenessAndTime()
    {
        // The clip name follows the hour: morning for hours 5 and 6, day from 7 to 22, and night
        // otherwise.
        int hour = DateTime.Now.Hour;
        var g = new Game("SceneTG").Do("wait 0.1");
        var aud = g.Get<AudioSource>("Sounds");
        Assert.True(aud.isPlaying);
        Assert.StartsWith(hour > 4 && hour < 7 ? "morning" : hour < 23 && hour >= 7 ? "day" : "night", aud.clip.name);
        var sun = g.Find("Sun");
        Assert.Equal(hour >= 6 && hour < 22, sun.activeSelf);
        // Integer arithmetic: at hour 15 the sun is at x = -40 + 1200 / 24 = 10 and y = 9 * 23 /
        // 24 = 8, with z at 60.
        Assert.Equal(new Vector3(-40 + hour * 80 / 24, (hour <= 12 ? hour : 24 - hour) * 23 / 24, 60), sun.transform.position);
        // At night hours the moon sits left of the centre, between -72 and -1; otherwise it is at
        // its local rest point (0, 0, 60).
        if (hour >= 22 || hour <= 6) Assert.InRange(g.Find("Moon").transform.localPosition.x, -72, -1);
        else Assert.Equal(new Vector3(0, 0, 60), g.Find("Moon").transform.localPosition);

        // Awareness 1000 gives the tantien particles speed 10 and at most 10 particles during
        // meditation.
        MTG.stats[MTG.AWARE] = 1000;
        g.Do("wait 5", "click ButtonMedi", "wait 1.5");
        var tantien = g.Get<ParticleSystem>("TantienParticles");
        Assert.Equal(10f, tantien.startSpeed);
        Assert.Equal(10, tantien.maxParticles);

        // pmSound turns the sound off, and within twenty seconds the clip has stopped.
        g.Do("type CheatInput pmSound", "wait 20");
        Assert.False(aud.isPlaying);

        var pet = g.Get<TGDharmaKit>("DharmaKit");
        var seen = new HashSet<string>();
        pet.transform.position = new Vector3(2, 0, -0.36f); // the edge of where it starts
        var start = pet.transform.position;
        bool homed = false;
        float straight = 0; // seconds of walking without turning
        // Three hundred steps of 0.1 s make thirty seconds of free walking, which gather the pet's
        // animator states, any homing and the time spent walking with an unchanged heading.
        for (int i = 0; i < 300; i++)
        {
            float yaw = pet.transform.eulerAngles.y;
            g.Do("wait 0.1"); seen.Add(g.Get<Animator>("DharmaKit").currentState); homed |= pet.homing;
            if (pet.state == pet.WALK && pet.transform.eulerAngles.y == yaw) straight += 0.1f;
        }
        Assert.True(straight > 1); // a walk that draws no turn goes straight
        Assert.True(seen.Count > 3, string.Join(",", seen));
        Assert.False(homed); // home is in the middle of where it starts
        Assert.True(pet.grounded);
        // The pet ends on the ground and away from where it was placed.
        Assert.NotEqual(start, pet.transform.position);

        // No TG script picks the pet up; the Rigidbody turned kinematic stands for the hand that does.
        var body = g.Get<Rigidbody>("DharmaKit");
        body.isKinematic = true;
        g.Do("wait 0.1");
        // While its body is kinematic the pet attacks, and once the body is released it runs.
        Assert.Equal(pet.ATTACK, pet.state);
        body.isKinematic = false;
        g.Do("wait 0.1");
        Assert.Equal(pet.RUN, pet.state);
    }
}
