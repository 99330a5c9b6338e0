/*
 * Checks the title scene: the start button resetting progress, each scene button loading its
 * scene, escape quitting, the demo that starts after about a minute idle and how it ends, the
 * camera rig's limits and presets, and the Taiji figure and ambient sound. Each test builds a Game
 * on the title, drives it with commands and reads static state on P and M or the printed log.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void StartButtonResetsProgressAndEveryButtonFadesIntoItsScene()
    {
        var g = new Game("SceneTitle");
        // Non-zero values are planted so the reset by the start button can be seen.
        P.level[P.GONG] = 3; P.scene = 5;
        g.Do("click ButtonStart", "wait 2");
        Assert.Equal(0, P.level[P.GONG]);
        Assert.Equal(0, P.scene);
        Assert.True(g.Printed("SceneMasterDialogue"), string.Join("\n", g.Lines));
        foreach (var (button, scene) in new[] { ("ButtonGarden", "SceneZG"), ("ButtonSweep", "SceneSweep"),
            ("ButtonGong", "SceneGong"), ("ButtonMedi", "SceneMedi"), ("ButtonKinhin", "SceneKinhin") })
        {
            // Each of the five buttons must load its scene within two seconds of a fresh title.
            g = new Game("SceneTitle").Do("click " + button, "wait 2");
            Assert.True(g.Printed("Scene loaded: " + scene), button);
        }
    }

    [Fact]
    public void EscapeQuits()
    {
        var g = new Game("SceneTitle");
        g.Do("press Escape");
        Assert.True(EngineLoop.Ended);
    }

    [Fact]
    public void DemoStartsAfterAMinuteAndAKeyLeadsBackToTheTitle()
    {
        var g = new Game("SceneTitle");
        // The demo begins between 59 s and 62 s of idle time.
        g.Do("wait 59");
        Assert.False(P.demo);
        g.Do("wait 3");
        Assert.True(P.demo);
        // The first seed picks the master, whose demo conversation ends into sweeping.
        Assert.True(g.Printed("Scene loaded: SceneMasterDialogue"));
        g.Do("wait 20");
        Assert.True(g.Printed("Scene loaded: SceneSweep"));
        Assert.True(P.demo);
        // Space ends the demo, and the title has been loaded twice: once at start and once on
        // return.
        g.Do("press Space", "wait 2");
        Assert.False(P.demo);
        Assert.Equal(2, g.Count("Scene loaded: SceneTitle"));
    }

    [Fact]
    public void AClickJustBeforeTheMinuteStartsNoDemo()
    {
        var g = new Game("SceneTitle");
        // A click at 59.5 s moves to meditation, and no demo follows.
        g.Do("wait 59.5", "click ButtonMedi", "wait 3");
        Assert.True(g.Printed("Scene loaded: SceneMedi"));
        Assert.False(P.demo);
    }

    [Fact]
    public void GardenDemoEndsOnceAtTheTitle()
    {
        // Seed 3 picks the garden demo, which returns to the title within 130 s without any master
        // dialogue.
        var g = new Game("SceneTitle", seed: 3);
        g.Do("wait 62");
        Assert.True(g.Printed("Scene loaded: SceneZG"));
        g.Do("wait 130");
        Assert.Equal(2, g.Count("Scene loaded: SceneTitle"));
        Assert.False(g.Printed("SceneMasterDialogue"), string.Join("\n", g.Lines));
    }

    [Fact]
    public void CameraRigMovesWithinItsBoundsAndKeepsLookingAtTheDolly()
    {
        var g = new Game("SceneTitle");
        Transform dolly = g.Find("CameraDolly").transform, joint = g.Find("CameraJoint").transform,
            pole = g.Find("CameraPole").transform, cam = g.Find("Main Camera").transform;
        // Holding the movement keys past their limits leaves the dolly at (-5, 0, 2) turned 50
        // degrees.
        g.Do("hold w 2", "hold a 9", "hold e 1");
        Assert.Equal(new Vector3(-5, 0, 2), dolly.position);
        Assert.Equal(50f, dolly.eulerAngles.y, 1);
        // The joint height and pole distance are clamped: 0.5 and -0.5 at the low end, 10 and -10
        // at the high end.
        g.Do("hold f 10", "hold t 10");
        Assert.Equal(0.5f, joint.localPosition.y, 3);
        Assert.Equal(-0.5f, pole.localPosition.z, 3);
        g.Do("hold r 12", "hold g 12");
        Assert.Equal(10f, joint.localPosition.y, 3);
        Assert.Equal(-10f, pole.localPosition.z, 3);
        Assert.True(Vector3.Dot(cam.forward, (dolly.position - cam.position).normalized) > 0.9999f);
        // A rotation index of 3 becomes 2 within a frame and sets the joint to 1.3 and the pole to
        // -8.7.
        M.camRotation = 3;
        g.Do("wait 0.1");
        Assert.Equal(2, M.camRotation);
        Assert.Equal(1.3f, joint.localPosition.y, 3);
        Assert.Equal(-8.7f, pole.localPosition.z, 3);
    }

    [Fact]
    public void TaijiStaysOnTheGroundAtItsSpeedAndTheAmbientPlayerGoesOn()
    {
        var g = new Game("SceneTitle");
        var figure = g.Get<Taiji>("TaijiFigure");
        // The figure is placed three units up with half speed, to show that it is put back on the
        // ground and its animator follows the speed.
        figure.transform.position = new Vector3(1, 3, 2);
        figure.speed = 0.5f;
        var ambient = g.Get<AudioSource>("Ambient");
        g.Do("wait 0.1");
        Assert.Equal(new Vector3(1, 0, 2), figure.transform.position);
        Assert.Equal(0.5f, figure.GetComponent<Animator>().speed);
        Assert.True(ambient.isPlaying);
        // The ambient player is still playing after 21 seconds.
        g.Do("wait 21");
        Assert.True(ambient.isPlaying);
    }
}
