/*
 * Drives the gong and kinhin scenes with time and mouse input and checks sitting, chimes, strikes,
 * round end and help against fixed waits. Tests started from the title set the gong level before
 * pressing its button. Tests started in the scene keep the statics at their first values.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GongTests
{
    [Fact]
    public void MonksSitWaitThenTheMasterChimes()
    {
        var g = new Game("SceneGong");
        // The whole level array is replaced after the scene is built.
        P.level = new[] { 0, 0, 4, 0, 0 };
        var master = g.Get<GongMovement>("Master");
        g.Do("wait 6.1");
        // At 6.1 seconds the master sits with skirt and stick shown but is not ready. Both figures
        // are ready by 9.1 with duration 15, and the master's first chime comes by 11.4.
        Assert.True(master.sitSkirt.activeSelf && master.stickGong.activeSelf);
        Assert.False(master.readyState);
        g.Do("wait 3");
        Assert.True(master.readyState && g.Get<GongMovement>("Monk").readyState);
        Assert.Equal(15, g.Get<GongControl>("Monk").duration);
        g.Do("wait 2.3");
        Assert.Equal(1, master.chimes);
    }

    [Fact]
    public void LevelFromTheTitleSetsChimesAndTempoDownTo1Point2s()
    {
        var g = new Game("SceneTitle");
        // Level 3 gives duration 40 and a starting speed of 247. After speed is pushed to 121, it
        // reads 118 one step later and stays there over two more chimes.
        P.level[P.GONG] = 3;
        g.Do("click ButtonGong", "wait 13.5");
        var master = g.Get<GongControlMaster>("Master");
        Assert.Equal(40, g.Get<GongControl>("Monk").duration);
        Assert.Equal(1, master.mov.chimes);
        Assert.Equal(247, master.speed);
        master.speed = 121;
        g.Do("wait 0.6");
        Assert.Equal(118, master.speed);
        g.Do("wait 1.8");
        Assert.Equal(3, master.mov.chimes);
        Assert.Equal(118, master.speed);
    }

    [Fact]
    public void StrikeLandingWithTheMastersIsAHitAndHoldingSpeedsIt()
    {
        var g = new Game("SceneGong");
        var control = g.Get<GongControl>("Monk");
        var monk = g.Get<GongMovement>("Monk");
        // A press at 10.8 seconds scores one hit and starts dust on both figures. A press at 13.4
        // gives the monk's second chime but no hit. Holding mouse0 raises the animation speed
        // above 2 and adds a third chime.
        g.Do("wait 10.8", "press mouse0", "wait 0.6");
        Assert.Equal(1, control.hits);
        Assert.True(monk.dust.isPlaying && g.Get<GongMovement>("Master").dust.isPlaying);
        g.Do("wait 1.4", "press mouse0", "wait 0.6");
        Assert.Equal(2, monk.chimes);
        Assert.Equal(1, control.hits);
        g.Do("wait 1", "hold mouse0 0.4");
        Assert.True(monk.anim.speed > 2);
        Assert.Equal(3, monk.chimes);
    }

    [Fact]
    public void LEndsTheRoundAndFromTheTitleItSucceedsAndLevelsUp()
    {
        var g = new Game("SceneTitle");
        // L ends the round and sets the gong level to 1. success turns 1 between 2.9 and 3.1
        // seconds later, and successAll reaches 1 by the time the master dialogue loads.
        g.Do("click ButtonGong", "wait 1.5", "press L");
        Assert.Equal(1, P.level[P.GONG]);
        g.Do("wait 2.9");
        Assert.Equal(0, P.success);
        g.Do("wait 0.2");
        Assert.Equal(1, P.success);
        g.Do("wait 1.3");
        Assert.Equal(1, P.successAll);
        Assert.True(g.Printed("SceneMasterDialogue"));
    }

    [Fact]
    public void RoundEndsAfterDurationChimesAndTooManyMissesFail()
    {
        var g = new Game("SceneGong");
        g.Do("wait 9.1");
        // Forcing the master's chime count to 13 at 9.1 seconds brings the end print between 11.5
        // and 13.3. With no strikes made, success and successAll stay 0.
        g.Get<GongMovement>("Master").chimes = 13;
        g.Do("wait 2.4");
        Assert.False(g.Printed("GONG END"));
        g.Do("wait 1.8");
        Assert.True(g.Printed("GONG END"));
        g.Do("wait 3.1");
        Assert.Equal(0, P.success);
        Assert.Equal(0, P.successAll);
        g.Do("wait 1.3");
        Assert.True(g.Printed("SceneMasterDialogue"));
    }

    [Fact]
    public void HelpShowsFrom3To30sF2WritesNumberedShotsEscapeLeaves()
    {
        var g = new Game("SceneGong");
        // An existing empty shot 0 makes F2 write number 1. The pad is checked hidden at 2.9,
        // shown at 3.1 and hidden at 30.1.
        File.WriteAllText("Scrsht-CYTARIA-Gong-0.png", "");
        var pad = g.Get<GongLevels>("GongLevels").pad;
        g.Do("wait 2.9");
        Assert.False(pad.activeSelf);
        g.Do("wait 0.2", "press F2");
        Assert.True(pad.activeSelf);
        Assert.True(File.Exists("Scrsht-CYTARIA-Gong-1.png"));
        g.Do("wait 27");
        Assert.False(pad.activeSelf);
        g.Do("press Escape", "wait 1.3");
        Assert.True(g.Printed("Scene loaded: SceneTitle"));
    }

    [Fact]
    public void KinhinStepsPauseMasterGoesOnMonkWhileHeldMasterStopsPastStepsToGo()
    {
        var g = new Game("SceneKinhin");
        var monk = g.Get<KhContrMovement>("Monk");
        var master = g.Get<KhContrMovement>("Master");
        // Both walkers are ready at 3.1 seconds. By 3.6 the monk has taken one step and paused at
        // animation speed 0. At 5.7 the master has two steps while the monk stays at one step, at
        // z -1.
        g.Do("wait 3.1");
        Assert.True(monk.readyState && master.readyState);
        Assert.Equal("Kinhin", monk.anim.currentState);
        g.Do("wait 0.5");
        Assert.Equal(1, monk.steps);
        Assert.Equal(0, monk.anim.speed);
        g.Do("wait 2.1");
        Assert.Equal(2, master.steps);
        Assert.Equal(1, monk.steps);
        Assert.Equal(-1f, monk.transform.position.z);
        // Holding mouse0 for 1.1 seconds gives the monk a second step forward.
        g.Do("hold mouse0 1.1");
        Assert.Equal(2, monk.steps);
        Assert.True(monk.transform.position.z > -1f);
        Assert.True(g.Find("Main Camera").transform.position.z > -4f); // the camera follows the monk
        // After 15 more seconds the master has stopped at nine steps, arms crossed, facing 180
        // degrees.
        g.Do("wait 15");
        Assert.Equal(9, master.steps);
        Assert.False(master.readyState);
        Assert.Equal("StandArmsCrossed", master.anim.currentState);
        Assert.InRange(master.transform.eulerAngles.y, 179.9f, 180.1f);
    }
}
