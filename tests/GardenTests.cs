/*
 * Exercises the stone garden scene through pointer and key commands. At maps a world point to a
 * mouse command through the main camera, and Stroke drags the rake. Height and Raised read the
 * Sand mesh vertices to see what the rake, stones and buttons left in the sand. Each test starts a
 * fresh Game, so statics such as the level array and M.state begin at their first values. The line
 * test reuses the folder to carry a saved garden from one Game into the next.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GardenTests
{
    /// <summary>Points the pointer at a world point.</summary>
    static string At(float x, float z, float y = 0)
    {
        // The projection uses the camera's current pose, so the same world point maps to another
        // pixel once the camera rig moves.
        var p = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));
        // Invariant formatting keeps the decimal point a dot whatever the machine's culture.
        return FormattableString.Invariant($"mouse {p.x} {p.y}");
    }

    /// <summary>Holds mouse0 while the pointer moves in steps of 0.05 from (x, z0) to (x, z1).</summary>
    static void Stroke(Game g, float x, float z0, float z1)
    {
        // Waits half a second at the start point before mouse0 goes down. Each later step moves
        // 0.05 in z and waits 0.04 seconds.
        g.Do(At(x, z0), "wait 0.5", "down mouse0");
        for (float z = z0; z <= z1; z += 0.05f) g.Do(At(x, z), "wait 0.04");
        g.Do("up mouse0");
    }

    static float Height(Game g, float x, float z)
    {
        var sand = g.Get<MeshDeformer>("Sand");
        // In Sand's local space the vertex x and y lie across the garden, and z is the height that
        // Height returns.
        var l = sand.transform.InverseTransformPoint(new Vector3(x, 0, z));
        // Returns the z of the single nearest grid vertex in local x and y, with no interpolation
        // between vertices.
        return sand.Vertix.OrderBy(v => (v.x - l.x) * (v.x - l.x) + (v.y - l.y) * (v.y - l.y)).First().z;
    }

    /// <summary>
    /// Counts vertices more than 0.0006 from zero either way, so both ridges and furrows count.
    /// </summary>
    static int Raised(Game g) => g.Get<MeshDeformer>("Sand").Vertix.Count(v => Math.Abs(v.z) * 10000 > 6);

    /// <summary>
    /// Points at (0, 1, 2.6), one unit above the sand plane, and presses mouse0.
    /// </summary>
    static void ClickMaster(Game g) => g.Do(At(0, 2.6f, 1), "press mouse0");

    [Fact]
    public void RakeFollowsThePointerAndPressesAlternateFurrows()
    {
        var g = new Game("SceneZG");
        g.Do("press DownArrow"); // level 0 starts with the rake turned over
        Stroke(g, 0, -1, -0.4f);
        var monk = g.Find("Monk").transform.position;
        // After the stroke the monk must be within 0.25 of its end point at z -0.4.
        Assert.True(Vector3.Distance(monk, new Vector3(0, 0, -0.4f)) < 0.25f, monk.ToString());
        Assert.True(g.Get<AudioSource>("Monk").isPlaying);
        // Across x at z -0.7 the sand alternates every 0.1: pressed at 0 and 0.2, raised at -0.1
        // and 0.1. Point 0.6 lies beyond the rake and stays exactly 0.
        Assert.True(Height(g, 0, -0.7f) < -0.001f);
        Assert.True(Height(g, 0.1f, -0.7f) > 0.001f);
        Assert.True(Height(g, -0.1f, -0.7f) > 0.001f);
        Assert.True(Height(g, 0.2f, -0.7f) < -0.001f);
        Assert.Equal(0, Height(g, 0.6f, -0.7f));
    }

    [Fact]
    public void ControlModesTurnTheRakeByWheelKeysOrPointer()
    {
        var g = new Game("SceneZG");
        var monk = g.Find("Monk").transform;
        // One wheel step turns the monk to 1.8 degrees. Holding LeftArrow half a second then takes
        // 45 off: 1.8 - 45 = -43.2, which eulerAngles reports as 316.8.
        g.Do(At(0, -1), "scroll 1");
        Assert.Equal(1.8f, monk.eulerAngles.y, 2);
        g.Do("hold LeftArrow 0.5");
        Assert.Equal(316.8f, monk.eulerAngles.y, 1);
        // In Simple mode the yaw follows the pointer's motion: sweeping along x leaves it between
        // 80 and 100 degrees.
        g.Do("click ButtonControl");
        Assert.Equal("Control:\nSimple", g.Get<UnityEngine.UI.Text>("ButtonControl").text);
        for (float x = 0.05f; x <= 0.6f; x += 0.05f) g.Do(At(x, -1), "wait 0.04");
        Assert.InRange(monk.eulerAngles.y, 80, 100);
        // While mouse1 is held, z motion leaves the yaw near 90. After release, the same motion
        // swings it to within 30 degrees of 0.
        g.Do("down mouse1");
        for (float z = -0.95f; z <= -0.5f; z += 0.05f) g.Do(At(0.6f, z), "wait 0.04");
        g.Do("up mouse1");
        Assert.InRange(monk.eulerAngles.y, 80, 100);
        for (float z = -0.45f; z <= 0; z += 0.05f) g.Do(At(0.6f, z), "wait 0.04");
        Assert.True(monk.eulerAngles.y < 30 || monk.eulerAngles.y > 330, monk.eulerAngles.ToString());
    }

    [Fact]
    public void FlippedRakeSmoothsSliderSetsTinesDeleteFlattens()
    {
        var g = new Game("SceneZG");
        var rake = g.Get<RakeInput>("Monk");
        // A 0.2-second hold after ButtonRake leaves flippedRake false and a furrow under the
        // centre.
        g.Do(At(0, -1), "click ButtonRake", "hold mouse0 0.2");
        Assert.False(rake.flippedRake);
        Assert.True(Height(g, 0, -1) < -0.001f);
        // mouse2 turns the rake over, and the flipped rake levels the centre and the ridge 0.1
        // beside it back to exactly 0.
        g.Do("press mouse2", "hold mouse0 0.2");
        Assert.True(rake.flippedRake);
        Assert.Equal(0, Height(g, 0, -1));
        Assert.Equal(0, Height(g, 0.1f, -1));
        // Slider 6 gives 11 tines, every side bolt shown and a collider 0.85 wide. Slider 1 gives
        // one tine with all side bolts hidden.
        g.Do("set UISlider 6");
        Assert.Equal(11, rake.spikes);
        Assert.All(rake.spikeBoltsL.Concat(rake.spikeBoltsR), b => Assert.True(b.activeSelf));
        Assert.Equal(0.85f, rake.rakeCollider.size.x);
        g.Do("set UISlider 1");
        Assert.Equal(1, rake.spikes);
        Assert.All(rake.spikeBoltsL.Concat(rake.spikeBoltsR), b => Assert.False(b.activeSelf));
        // With one tine only the centre is pressed; 0.1 to the side stays flat.
        g.Do("click ButtonRake", "hold mouse0 0.2");
        Assert.True(Height(g, 0, -1) < -0.001f);
        Assert.Equal(0, Height(g, 0.1f, -1));
        // Delete leaves no vertex past the Raised threshold.
        g.Do("press Delete");
        Assert.Equal(0, Raised(g));
    }

    [Fact]
    public void F2WritesTheHeightsAndF3Evaluates()
    {
        var g = new Game("SceneZG");
        g.Do("press DownArrow", At(0, -1), "hold mouse0 0.1", "down F2", "up F2");
        var message = g.Get<UnityEngine.UI.Text>("Message");
        // 32761 is 181 × 181, matching the file's 181 rows of 181 values checked below.
        Assert.Equal("Saving 32761 Mesh Heights to file ...", message.text);
        g.Do("wait 0.02");
        // The message is hidden again one 0.02-second step later.
        Assert.False(message.enabled);
        // Single requires exactly one VertexHeights file in the fresh folder.
        var rows = File.ReadAllLines(Directory.GetFiles(g.Folder, "VertexHeights-*.txt").Single());
        Assert.Equal(181, rows.Length);
        Assert.All(rows, r => Assert.Equal(181, r.Split(' ').Length));
        g.Do("press F3");
        Assert.True(g.Printed("Starting Graph") && g.Printed("Vertical: "), string.Join("\n", g.Lines));
    }

    [Fact]
    public void MasterJudgesTheGardenOncePerTenSecondsAndPassLoadsTheMaster()
    {
        var g = new Game("SceneZG");
        var rake = g.Get<RakeInput>("Monk");
        // The first click evaluates the starting garden without an exception. Fewer than 32500 of
        // 32761 vertices count as zeros, so play goes on.
        ClickMaster(g); // before the sand was touched
        Assert.True(g.Printed("Eval. zeros: "), string.Join("\n", g.Lines));
        Assert.False(g.Printed("Exception"));
        Assert.True(g.Get<MeshDeformer>("Sand").zeros < 32500);
        Assert.True(rake.play);
        // A second click within ten seconds is ignored: the evaluation count stays at 1.
        g.Do("press Delete");
        ClickMaster(g);
        Assert.Equal(1, g.Count("Eval. zeros: "));
        // Ten seconds on, the cleared sand has more than 32500 zeros, which passes: play stops and
        // the ZG level becomes 1.
        g.Do("wait 10");
        ClickMaster(g);
        Assert.True(g.Get<MeshDeformer>("Sand").zeros > 32500);
        Assert.False(rake.play);
        Assert.Equal(1, P.level[P.ZG]);
        // The master dialogue loads between 2.5 and 4.5 seconds after the passing click.
        g.Do("wait 2.5");
        Assert.False(g.Printed("SceneMasterDialogue"));
        g.Do("wait 2");
        Assert.True(g.Printed("SceneMasterDialogue"), string.Join("\n", g.Lines));
    }

    [Fact]
    public void GoalAndHelpShowPadHidesBreakButtonEndsTheRound()
    {
        var g = new Game("SceneZG");
        Assert.Equal("Erase Stone Garden, then ask Master", g.Get<UnityEngine.UI.Text>("LevelText").text);
        // Only mouse button 0 is labelled and lined at the start.
        Assert.Equal("rake", g.Get<UnityEngine.UI.Text>("MouseButton0").text);
        Assert.True(g.Get<UnityEngine.UI.Image>("MouseLine0").enabled);
        Assert.False(g.Get<UnityEngine.UI.Image>("MouseLine1").enabled);
        // The help pad is shown at 29 seconds and gone by 31.
        g.Do("wait 29");
        Assert.True(g.Find("HelpPad").activeSelf);
        g.Do("wait 2");
        Assert.False(g.Find("HelpPad").activeSelf);
        // A click at 31 seconds is refused and play still runs at 90. At 91 the button ends the
        // round and hides itself, and the master dialogue follows within 3.5 seconds.
        g.Do("click ButtonBreak", "wait 59");
        Assert.True(g.Printed("ButtonBreak is not interactable"));
        Assert.True(g.Get<RakeInput>("Monk").play);
        g.Do("wait 1", "click ButtonBreak");
        Assert.False(g.Get<RakeInput>("Monk").play);
        Assert.False(g.Find("ButtonBreak").activeSelf);
        g.Do("wait 3.5");
        Assert.True(g.Printed("SceneMasterDialogue"));
    }

    [Fact]
    public void RoundEndsAtTwoMinutesOrOnLAndEscapeLeavesToTheTitle()
    {
        var g = new Game("SceneZG");
        // The limit is checked either side of 120 seconds: playing at 119.9, stopped at 120.1.
        g.Do("wait 119.9");
        Assert.True(g.Get<RakeInput>("Monk").play);
        g.Do("wait 0.2");
        Assert.False(g.Get<RakeInput>("Monk").play);
        g = new Game("SceneZG");
        // L stops the round with no wait.
        g.Do("press L");
        Assert.False(g.Get<RakeInput>("Monk").play);
        // Escape fades to the title and, in a built player, also quits.
        g.Do("down Escape");
        Assert.Equal("SceneTitle", g.Get<Fader>("Fader").fadeScene);
        Assert.True(EngineLoop.Ended);
    }

    /// <summary>From the title with P: level 2 passes on horizontal lines and saves the garden; the
    /// next round (level 4) reads it back and fails it for the same lines.</summary>
    [Fact]
    public void LineLevelsJudgeDirectionsAndTheSavedGardenComesBack()
    {
        var g = new Game("SceneTitle");
        P.level[P.ZG] = 2;
        g.Do("click ButtonGarden", "wait 2", At(0, -1), "hold mouse0 0.1");
        var sand = g.Get<MeshDeformer>("Sand");
        // Writes bands three grid rows deep, using i / 181 as the row. Rows 0 to 2 (i 0 to 542)
        // get +0.01, rows 3 to 5 get -0.01, and so on. Vertex 181 × 3 = 543 starts the second
        // band.
        for (int i = 0; i < sand.Vertix.Length; i++) sand.Vertix[i].z = (i / 181 / 3) % 2 == 0 ? 0.01f : -0.01f;
        ClickMaster(g);
        // The bands score h above 3000 and v below 3000. On level 2 that passes: the level becomes
        // 3 and successAll 1.
        Assert.True(sand.h > 3000 && sand.v < 3000, sand.h + " " + sand.v);
        Assert.Equal(3, P.level[P.ZG]);
        Assert.Equal(1, P.successAll);
        g.Do("wait 3.1");
        // The garden is saved as saving180 within 3.1 seconds, in the folder the next Game reuses.
        Assert.True(File.Exists(Path.Combine(g.Folder, "saving180")));

        // The folder and its saved file stay, but ResetStatics restores the level array, so the
        // level is set again.
        g = new Game("SceneTitle", g.Folder);
        P.level[P.ZG] = 4;
        g.Do("click ButtonGarden", "wait 2");
        Assert.True(g.Printed("Garden read from saving180"));
        // The read-back garden holds the bands: -0.01 at the first vertex of the second band.
        Assert.Equal(-0.01f, g.Get<MeshDeformer>("Sand").Vertix[181 * 3].z);
        g.Do(At(0, -1), "hold mouse0 0.1");
        // On level 4 the same lines fail: the evaluation runs, the level stays 4 and play goes on.
        ClickMaster(g);
        Assert.True(g.Printed("Eval. zeros: "));
        Assert.Equal(4, P.level[P.ZG]);
        Assert.True(g.Get<RakeInput>("Monk").play);
    }

    static Material Mat(Game g, string name) => g.Get<MeshRenderer>(name).material;

    [Fact]
    public void SpaceOrButtonStoneSwitchesBetweenRakingAndStones()
    {
        var g = new Game("SceneZG");
        // Console is redirected so Main reads two commands from a string and its output can be
        // searched; stdout is restored afterwards.
        TextWriter stdout = Console.Out, output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("click ButtonStone\nshow ButtonStone\n"));
        // The Game built after Main resets the statics before the remaining checks.
        Player.Program.Main(new[] { "SceneZG" }); // the player's first command
        Console.SetOut(stdout);
        // After one click the shown button text must be Rake.
        Assert.Contains("text=\"Rake\"", output.ToString());
        g = new Game("SceneZG");
        var stone = g.Get<Rigidbody>("Stone0");
        g.Do("wait 0.1");
        Assert.Equal(0, Height(g, -1.05f, 0.85f)); // frozen stones do not press the sand
        g.Do("click ButtonStone");
        Assert.Equal("Rake", g.Get<UnityEngine.UI.Text>("ButtonStone").text);
        // The first click hides the rake and makes the stone non-kinematic. The second click
        // undoes both and restores the label.
        Assert.Equal(M.STONE, M.state);
        Assert.False(g.Find("Rake").activeSelf);
        Assert.False(stone.isKinematic);
        g.Do("click ButtonStone");
        Assert.Equal("Move\nStones", g.Get<UnityEngine.UI.Text>("ButtonStone").text);
        Assert.True(g.Find("Rake").activeSelf);
        Assert.True(stone.isKinematic);
        // Space makes the same switch as the button.
        g.Do("press Space");
        Assert.Equal(M.STONE, M.state);
    }

    [Fact]
    public void MonkLightsCarriesTurnsAndDropsAStoneThatPressesTheSand()
    {
        var g = new Game("SceneZG");
        var stone = g.Find("Stone2").transform;
        var figure = g.Get<Figure>("Monk");
        // Space enters stone mode, then the pointer rests a second over Stone2 at height 0.25,
        // which touches and lights it.
        g.Do(At(0, -1), "wait 0.3", "press Space", At(-0.8f, -1, 0.25f), "wait 1");
        Assert.Equal(stone, figure.stoneTouched);
        Assert.Equal("StoneLit", Mat(g, "Stone2").name);
        // A second Space picks the touched stone up: it is parented to the monk and its
        // BoxCollider is disabled.
        g.Do("press Space");
        Assert.Equal(g.Find("Monk").transform, stone.parent);
        Assert.False(g.Get<BoxCollider>("Stone2").enabled);
        // LeftAlt then mouse1 turn the carried stone to 45 degrees away from Euler(45, 0, 0).
        g.Do("press LeftAlt", "press mouse1");
        Assert.Equal(45, Quaternion.Angle(Quaternion.identity, stone.localRotation * Quaternion.Inverse(Quaternion.Euler(45, 0, 0))), 1);
        // Lowest vertex within 0.4 of local (-0.2, 0.1).
        float Deepest() => g.Get<MeshDeformer>("Sand").Vertix.Where(v => Math.Abs(v.x + 0.2f) < 0.4f && Math.Abs(v.y - 0.1f) < 0.4f).Min(v => v.z);
        // Carrying the stone over that patch leaves it at exactly 0.
        g.Do(At(-0.2f, -0.6f), "wait 1");
        Assert.Equal(0, Deepest());
        // mouse0 drops the stone: unparented, unlit, and resting between 0.12 and 0.25 high.
        g.Do("press mouse0", "wait 1");
        Assert.Null(stone.parent);
        Assert.Equal("Stone", Mat(g, "Stone2").name);
        Assert.InRange(stone.position.y, 0.12f, 0.25f);
        Assert.Equal(-0.004f, Deepest(), 4); // one press: the stone touches the sand alone
        // Stone0 is lit by hovering at (-1.1, 0.9) and stays lit after the pointer leaves. Only
        // LeftControl clears the touch, unlights it and leaves it non-kinematic.
        g.Do(At(-0.8f, 0.6f), "wait 0.6", At(-1.1f, 0.9f, 0.25f), "wait 1");
        Assert.Equal("StoneLit", Mat(g, "Stone0").name);
        g.Do(At(-0.4f, 0.2f), "wait 0.5");
        Assert.Equal("StoneLit", Mat(g, "Stone0").name);
        g.Do("press LeftControl", "wait 0.2");
        Assert.Null(figure.stoneTouched);
        Assert.Equal("Stone", Mat(g, "Stone0").name);
        Assert.False(g.Get<Rigidbody>("Stone0").isKinematic);
        g.Do("press Space"); // raking: the stones are frozen
        stone = g.Find("Stone0").transform;
        stone.position = new Vector3(stone.position.x, -0.05f, stone.position.z);
        g.Do("wait 0.02");
        Assert.Equal(-0.04f, stone.position.y, 3); // a sunken stone rises 0.01 a frame
    }

    [Fact]
    public void DogWanders()
    {
        // Seed 2 over 1300 steps of 0.02 seconds, 26 seconds in all. The dog must pass through
        // states 1, 3, 6 and 11, move over 0.3, turn, and stay grounded.
        var g = new Game("SceneZG", null, 2);
        g.Find("DharmaKit").SetActive(true);
        var dog = g.Get<DharmaKit>("DharmaKit");
        var seen = new System.Collections.Generic.HashSet<int>();
        Vector3 start = dog.transform.position; Quaternion turn = dog.transform.rotation;
        for (int f = 0; f < 1300; f++) { g.Do("wait 0.02"); seen.Add(dog.state); }
        Assert.Superset(new System.Collections.Generic.HashSet<int> { 1, 3, 6, 11 }, seen);
        Assert.True(Vector3.Distance(start, dog.transform.position) > 0.3f);
        Assert.NotEqual(turn, dog.transform.rotation);
        Assert.True(dog.grounded);
    }

    [Fact]
    public void DogTurnsAtObstaclesDigsAfterPoopingAndIsLiftedAndRunsOff()
    {
        Game g = null;
        DharmaKit dog = null;
        // Seed 5 runs twice, at the dog's start and at (3, 0, -1). A poop appears within 1.1
        // seconds only in the second run, which g and dog keep for the next steps.
        foreach (bool onToilet in new[] { false, true })
        {
            g = new Game("SceneZG", null, 5);
            dog = g.Get<DharmaKit>("DharmaKit");
            if (onToilet) dog.transform.position = new Vector3(3, 0, -1);
            dog.gameObject.SetActive(true);
            g.Do("wait 1.1");
            Assert.Equal(onToilet, g.Find("Poop(Clone)") != null); // only on its toilet
        }
        // Three seconds later the dog digs in state 14, and one more second has it out of that
        // state.
        g.Do("wait 3");
        Assert.Equal(14, dog.state);
        g.Do("wait 1");
        Assert.NotEqual(14, dog.state); // one dig a poop
        // Placed at (3, 0, 1.2), the dog prints an obstacle within one step and switches to state
        // 6.
        dog.transform.position = new Vector3(3, 0, 1.2f);
        g.Do("wait 0.02");
        Assert.True(g.Printed("with Obstacle"));
        Assert.Equal(6, dog.state);

        g = new Game("SceneZG", null, 3);
        g.Find("DharmaKit").SetActive(true);
        dog = g.Get<DharmaKit>("DharmaKit");
        var monk = g.Find("Monk").transform;
        // Space enters stone mode, then mouse1 at the dog lifts it: parented to the monk, carried,
        // not grounded. mouse0 sets it down, grounded, in state 16.
        g.Do(At(2.2f, 0.5f), "wait 0.8", "press Space", At(3, 0.5f), "wait 1", "press mouse1");
        Assert.Equal(monk, dog.transform.parent);
        Assert.True(dog.carried);
        Assert.False(dog.grounded);
        g.Do("press mouse0", "wait 1");
        Assert.Equal(16, dog.state);
        Assert.True(dog.grounded);
    }

    [Fact]
    public void Button01CyclesMaterialsAndButton02ShowsOneGardenAtATime()
    {
        var g = new Game("SceneZG");
        var names = new System.Collections.Generic.List<string>();
        // Four clicks cycle three materials: Sand0, Sand1, Sand2, then Sand0 again.
        for (int i = 0; i < 4; i++) { g.Do("click Button01"); names.Add(Mat(g, "Sand").name); }
        Assert.Equal(new[] { "Sand0", "Sand1", "Sand2", "Sand0" }, names);
        // Each Button02 click shows one Garden and Bounds pair and hides the other, alternating 1,
        // 0, 1.
        foreach (int shown in new[] { 1, 0, 1 })
        {
            g.Do("click Button02");
            Assert.True(g.Find("Garden" + shown).activeSelf && g.Find("Bounds" + shown).activeSelf);
            Assert.False(g.Find("Garden" + (1 - shown)).activeSelf || g.Find("Bounds" + (1 - shown)).activeSelf);
        }
    }

    [Fact]
    public void CameraButtonsTurnAndMoveTheRigAndStepItsPresets()
    {
        var g = new Game("SceneZG");
        Transform dolly = g.Find("CameraDolly").transform, joint = g.Find("CameraJoint").transform, pole = g.Find("CameraPole").transform;
        // Raised after a DownArrow at the centre is the baseline.
        g.Do(At(0, 0), "press DownArrow");
        int raised = Raised(g);
        // While ButtonRotL is held as a UI button, mouse0 turns the dolly to 308 degrees without
        // raking. After uiup, the same hold rakes again.
        g.Do("uidown ButtonRotL", "hold mouse0 1");
        Assert.Equal(308, dolly.eulerAngles.y, 0);
        Assert.Equal(raised, Raised(g));
        g.Do("uiup ButtonRotL", "hold mouse0 0.1");
        Assert.True(Raised(g) > raised);
        // ButtonRotAnU moves the pole to z -6.6 and leaves the dolly's yaw. ButtonRotHgD sets the
        // joint to y 8.2.
        g.Do("uidown ButtonRotAnU", "wait 1", "uiup ButtonRotAnU");
        Assert.Equal(308, dolly.eulerAngles.y, 0);
        Assert.Equal(-6.6f, pole.localPosition.z, 1);
        g.Do("uidown ButtonRotHgD", "wait 1", "uiup ButtonRotHgD");
        Assert.Equal(8.2f, joint.localPosition.y, 1);
        // Two RotateU steps give preset 2, with the pole at -8.7 and the joint at 1.3. Three
        // RotateD steps from 2 stop at 0 rather than -1, with the joint at 10.
        g.Do("click ButtonRotateU", "click ButtonRotateU");
        Assert.Equal(2, M.camRotation);
        Assert.Equal(-8.7f, pole.localPosition.z, 2);
        Assert.Equal(1.3f, joint.localPosition.y, 2);
        g.Do("click ButtonRotateD", "click ButtonRotateD", "click ButtonRotateD");
        Assert.Equal(0, M.camRotation);
        Assert.Equal(10, joint.localPosition.y, 2);
        // Reset restores identity rotation, pole -7.64 and joint 7.22.
        g.Do("click ButtonRotReset");
        Assert.Equal(Quaternion.identity, dolly.rotation);
        Assert.Equal(-7.64f, pole.localPosition.z, 2);
        Assert.Equal(7.22f, joint.localPosition.y, 2);
    }

    [Fact]
    public void TogglesSwitchButtonsHelpShadowsAndSound()
    {
        var g = new Game("SceneZG");
        string[] gui = { "UISlider", "ButtonRotL", "ButtonRotR", "ButtonRotateU", "ButtonRotateD", "ButtonStone", "ButtonRotReset" };
        // One click hides all seven controls; a second shows them again.
        g.Do("click ToggleGUI");
        Assert.All(gui, n => Assert.False(g.Find(n).activeSelf));
        g.Do("click ToggleGUI");
        Assert.All(gui, n => Assert.True(g.Find(n).activeSelf));
        // ToggleGfx turns shadows of all listed lights to None, and a second click back to Soft.
        g.Do("click ToggleGfx");
        Assert.All(g.Get<ToggleGfx>("ToggleGfx").l, l => Assert.Equal(LightShadows.None, l.shadows));
        g.Do("click ToggleGfx", "click ToggleSound");
        Assert.All(g.Get<ToggleGfx>("ToggleGfx").l, l => Assert.Equal(LightShadows.Soft, l.shadows));
        Assert.True(g.Printed("You have clicked the Sound toggle!"));
        // ToggleHelp hides the Help and Title texts and six more objects. After ToggleHelp,
        // ButtonControl and ToggleHelp again, Help and HelpS are both enabled.
        g.Do("click ToggleHelp");
        Assert.False(g.Get<UnityEngine.UI.Text>("Help").enabled || g.Get<UnityEngine.UI.Text>("Title").enabled);
        Assert.All(new[] { "Fps", "ToggleGfx", "Panel", "Button01", "ButtonControl", "ButtonScene" }, n => Assert.False(g.Find(n).activeSelf));
        g.Do("click ToggleHelp", "click ButtonControl", "click ToggleHelp");
        Assert.True(g.Get<UnityEngine.UI.Text>("Help").enabled);
        Assert.True(g.Get<UnityEngine.UI.Text>("HelpS").enabled);
    }
}
