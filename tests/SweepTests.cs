/*
 * Checks the sweeping scene: the monk's stand and sweep poses as the pointer moves, the broom's
 * dust, and the break button both from the title and in demo mode. Each test advances a Game with
 * scripted commands and reads the Animator, the Animate component, static state on P and the
 * printed log.
 */
using UnityEngine;
using Xunit;

public class SweepTests
{
    [Fact]
    public void MonkStandsSweepsWhileFollowingThePointerWithDustThenStands()
    {
        var g = new Game("SceneSweep");
        var anim = g.Get<Animator>("Monk");
        var animate = g.Get<Animate>("Monk");
        // A pointer resting in the middle of the screen leaves the monk in the standing pose with
        // the broom shown.
        g.Do("mouse 640 360", "wait 0.2");
        Assert.Equal("SweepStand", anim.currentState);
        Assert.True(animate.broom.gameObject.activeSelf);
        // A sideways stroke switches to the sweep pose at animation speed 0.4, moves the monk left
        // past x = -1 and turns the figure 20 degrees, offset by -0.5 on its local z.
        g.Do("mouse 900 300", "wait 0.3", "mouse 400 300", "wait 0.3");
        Assert.Equal("Sweep", anim.currentState);
        Assert.Equal(0.4f, anim.speed);
        Assert.True(g.Find("Monk").transform.position.x < -1);
        Assert.Equal(-0.5f, animate.figure.localPosition.z, 3);
        Assert.Equal(20f, animate.figure.localEulerAngles.y, 3);
        Assert.False(animate.broomDust.isPlaying);
        // The first stroke raises no dust; this longer diagonal one does.
        g.Do("mouse 900 450", "wait 0.4", "mouse 500 500", "wait 0.4");
        Assert.True(animate.broomDust.isPlaying);
        // A second without pointer movement returns him to standing at animation speed 1.
        g.Do("wait 1");
        Assert.Equal("SweepStand", anim.currentState);
        Assert.Equal(1f, anim.speed);
    }

    [Fact]
    public void BreakEndsTheRoundOnceHidesAndFromTheTitleLevelsUp()
    {
        var g = new Game("SceneTitle");
        // One click hides the break button and records the sweep level at once, while the master
        // dialogue loads between 1.9 s and 3.4 s later.
        g.Do("click ButtonSweep", "wait 1.5", "click ButtonBreak");
        Assert.False(g.Find("ButtonBreak").activeSelf);
        Assert.Equal(1, P.level[P.SWEEP]);
        g.Do("wait 1.9");
        Assert.False(g.Printed("SceneMasterDialogue"));
        g.Do("wait 1.5");
        Assert.True(g.Printed("SceneMasterDialogue"));
    }

    [Fact]
    public void BreakInDemoModeGoesBackToTheTitleOnce()
    {
        var g = new Game("SceneSweep");
        P.demo = true;
        // In demo mode the break leads to the title exactly once and prints no error.
        g.Do("click ButtonBreak", "wait 5");
        Assert.Equal(1, g.Count("Scene loaded: SceneTitle"));
        Assert.False(g.Printed("Error"));
    }
}
