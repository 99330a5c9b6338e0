/*
 * Drives the meditation scene through scripted game time and checks its rules: the monk's walk to
 * the seat, the breathing point's rise and fall, breath counting against a per-level target,
 * attention and concentration input, scoring resets, how a session ends and what follows, and the
 * help pad, escape and screenshots. Each test builds a Game from a scene name and advances it with
 * command strings passed to Do. It then reads static state on MedM, MediLevels and P and finds
 * scene objects by name.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MediTests
{
    /// <summary>From the title (a P object) at that level, until the monk sits and the session runs.</summary>
    static Game FromTitle(int level)
    {
        var g = new Game("SceneTitle");
        // The level is written before the click, so the meditation scene that loads afterwards
        // starts at it; the tests show level 1 giving a target of 2 breaths and level 2 a target
        // of 10.
        P.level[P.MEDI] = level;
        // Twelve and a half seconds cover the change of scene plus the monk's walk and sitting, so
        // the returned game is already in a running session.
        return g.Do("click ButtonMedi", "wait 12.5");
    }

    /// <summary>
    /// Local height is compared between the breathing and attention points, so both are read the
    /// same way.
    /// </summary>
    static float Y(Game g, string name) => g.Find(name).transform.localPosition.y;

    [Fact]
    public void MonkWalksToTheSeatSitsAndTheSessionRunsItsTime()
    {
        // Timeline from load: walking at 1 s, standing at the seat by 5 s (within 0.02 units and
        // 0.3 degrees) but not yet ready, and ready by 11 s.
        var g = new Game("SceneMedi").Do("wait 1");
        var monk = g.Get<MediMovement>("Monk");
        Assert.Equal("Walk", monk.anim.currentState);
        g.Do("wait 4");
        Assert.Equal("StandGreet", monk.anim.currentState);
        Assert.True(Vector3.Distance(monk.transform.position, monk.seat.position) <= 0.02f);
        Assert.True(Quaternion.Angle(monk.transform.rotation, monk.seat.rotation) < 0.3f);
        Assert.False(MedM.ready);
        g.Do("wait 6");
        Assert.True(MedM.ready);
        Assert.True(g.Find("SkirtSit").activeSelf && !g.Find("Skirt").activeSelf);
        Assert.True(g.Find("PointBreath").activeSelf && g.Find("PointAttention").activeSelf && g.Find("Tantien").activeSelf);
        Assert.True(g.Printed("MEDI START"));
        // At 19 s no breath has been counted, and the end comes between 30 s and 31 s, about
        // twenty seconds after the session became ready.
        g.Do("wait 8");
        Assert.Equal(0, MedM.breathcount); // level 0 counts no breaths
        g.Do("wait 11");
        Assert.False(g.Printed("MEDI END"));
        g.Do("wait 1");
        Assert.True(g.Printed("MEDI END"));
        // Ending clears ready, hides the breathing point and stops the attention particles while
        // the monk stays seated looking down.
        Assert.False(MedM.ready || g.Find("PointBreath").activeSelf || g.Find("AttentionParticles").activeSelf);
        Assert.Equal("SitLookDown", monk.anim.currentState);
    }

    [Fact]
    public void BreathRisesAndFallsAndCountsPastTheTargetInRed()
    {
        var g = FromTitle(1);
        Assert.Equal(2, MediLevels.countTo);
        Assert.Equal(1, MedM.breathcount);
        float low = 1, high = 0;
        // Forty samples of 0.1 s span four seconds, enough for one full breath, so the lowest and
        // highest heights show the breathing point's range of about 0.43 to 0.61.
        for (int i = 0; i < 40; i++)
        {
            g.Do("wait 0.1");
            low = Mathf.Min(low, Y(g, "PointBreath")); high = Mathf.Max(high, Y(g, "PointBreath"));
        }
        Assert.InRange(low, 0.41f, 0.45f);
        Assert.InRange(high, 0.59f, 0.63f);
        // The count moved from 1 to 2 during those four seconds, so one breath takes about four
        // seconds.
        Assert.Equal(2, MedM.breathcount);
        var count = g.Get<UnityEngine.UI.Text>("Count");
        Assert.Equal(Color.blue, count.color);
        // Concentration is set to 1 so the drop caused by breathing past the target can be read
        // exactly.
        MedM.concentration = 1;
        g.Do("wait 4.1");
        Assert.Equal(3, MedM.breathcount);
        Assert.Equal("3", count.text);
        Assert.Equal(Color.red, count.color);
        // The third breath exceeds the target of 2, which turns the count red and takes 0.1 from
        // concentration (1 to 0.9).
        Assert.Equal(0.9f, MedM.concentration, 3);
    }

    [Fact]
    public void HoldingPushesAttentionAndConcentrationSetsTheRank()
    {
        var g = new Game("SceneMedi").Do("wait 12");
        var attention = g.Get<Attention>("PointAttention");
        Assert.Equal(0f, MedM.concentration);
        // Holding the main button for 0.24 s moves the attention point to within 0.05 of the
        // breathing point and starts raising concentration.
        g.Do("hold mouse0 0.24", "wait 0.5");
        Assert.True(Mathf.Abs(Y(g, "PointAttention") - Y(g, "PointBreath")) < 0.05f);
        Assert.True(MedM.concentration > 0);
        Assert.Equal(0, MedM.level);
        // The rank depends on both values: concentration just under 4 with one correct count lifts
        // the level from 0 to 1 within a frame.
        MedM.concentration = 3.99f; MedM.countcorrect = 1;
        g.Do("wait 0.1");
        Assert.Equal(1, MedM.level);
        g.Do("press R");
        Assert.True(MedM.concentration < 0.01f);
        g.Do("press E");
        Assert.Equal(0, MedM.countcorrect);
        // Each key is tried after a second of rest, when attention speed has settled below 0.01,
        // so the rise above 0.3 comes from that key alone.
        foreach (var key in new[] { "LeftShift", "UpArrow" })
        {
            g.Do("wait 1");
            Assert.True(attention.speed < 0.01f);
            g.Do("hold " + key + " 0.1");
            Assert.True(attention.speed > 0.3f, key);
        }
    }

    [Fact]
    public void ResetAtTheTargetScoresAndTantienGrows()
    {
        var g = FromTitle(1);
        var tantien = g.Get<ParticleSystem>("TantienParticles");
        g.Do("press LeftControl");
        // A reset with one breath, below the target of 2, is ignored.
        Assert.Equal(1, MedM.breathcount); // one breath is not reset
        g.Do("wait 4");
        Assert.Equal(2, MedM.breathcount);
        // Resetting exactly at the target zeroes the count, scores one correct count and plays the
        // shockwave and the sound.
        g.Do("press LeftControl");
        Assert.Equal(0, MedM.breathcount);
        Assert.Equal(1, MedM.countcorrect);
        Assert.True(g.Get<ParticleSystem>("Shockwave").isPlaying);
        Assert.True(g.Get<AudioSource>("Controller").isPlaying);
        // After 8 s two breaths have been counted again, and the down arrow resets and scores as
        // Left Control does.
        g.Do("wait 8", "press DownArrow");
        Assert.Equal(0, MedM.breathcount);
        Assert.Equal(2, MedM.countcorrect);
        g.Do("wait 12", "press mouse1");
        Assert.Equal(0, MedM.breathcount); // three breaths: reset without a score
        Assert.Equal(2, MedM.countcorrect);
        // With two correct counts the tantien particles run at speed 0.3 with at most 3 particles;
        // concentration 48 raises them to speed 5 and 5 particles within a frame.
        Assert.Equal(0.3f, tantien.startSpeed);
        Assert.Equal(3, tantien.maxParticles);
        MedM.concentration = 48;
        g.Do("wait 0.1");
        Assert.Equal(5f, tantien.startSpeed, 3);
        Assert.Equal(5, tantien.maxParticles);
    }

    [Fact]
    public void EndWithConcentrationIsASuccessAndTheMasterFollows()
    {
        var g = FromTitle(0);
        MedM.concentration = 1.5f;
        // At level 0 the session ends about 20.5 s after FromTitle returns; the success is only
        // recorded between 4 s and 7 s later.
        g.Do("wait 20.5");
        Assert.True(g.Printed("MEDI END"));
        g.Do("wait 4");
        Assert.False(g.Printed("SceneMasterDialogue"));
        Assert.Equal(0, P.level[P.MEDI]);
        g.Do("wait 3");
        // On success both counters rise, the meditation level goes from 0 to 1, concentration is
        // cleared and the master dialogue follows.
        Assert.Equal(1, P.success);
        Assert.Equal(1, P.successAll);
        Assert.Equal(1, P.level[P.MEDI]);
        Assert.Equal(0f, MedM.concentration);
        Assert.True(g.Printed("SceneMasterDialogue"));
    }

    [Fact]
    public void LSkipsAndAloneNothingIsKept()
    {
        var g = FromTitle(2);
        Assert.Equal(10, MediLevels.countTo);
        MedM.concentration = 1;
        // L leaves the session early: the level still goes from 2 to 3 and the dialogue loads
        // within 1.5 s, but no success is counted.
        g.Do("press L", "wait 1.5");
        Assert.Equal(0, P.success);
        Assert.Equal(3, P.level[P.MEDI]);
        Assert.True(g.Printed("SceneMasterDialogue"));

        // Loaded without the title, P.level stays null and neither success counter changes, even
        // though the session ends into the dialogue.
        g = new Game("SceneMedi").Do("wait 11");
        MedM.concentration = 2;
        g.Do("wait 27");
        Assert.True(g.Printed("SceneMasterDialogue"));
        Assert.Null(P.level);
        Assert.Equal(0, P.success + P.successAll);
    }

    [Fact]
    public void HelpPadEscapeAndScreenshots()
    {
        var g = new Game("SceneMedi");
        // An empty file already holds the first screenshot name, so the capture must take the next
        // number and leave this file in place.
        File.WriteAllText("Scrsht-CYTARIA-Zazen-0.png", "");
        // The help pad appears between 9.9 s and 10.1 s after load, and after F11 and 20 more
        // seconds it is hidden.
        g.Do("wait 9.9");
        Assert.False(g.Find("Pad").activeSelf);
        g.Do("wait 0.2");
        Assert.True(g.Find("Pad").activeSelf);
        g.Do("press F11", "wait 20");
        Assert.False(g.Find("Pad").activeSelf);
        Assert.True(File.Exists("Scrsht-CYTARIA-Zazen-1.png")); // an older file is kept
        // Escape returns to the title within 1.5 s.
        g.Do("press Escape", "wait 1.5");
        Assert.True(g.Printed("Scene loaded: SceneTitle"));
    }
}
