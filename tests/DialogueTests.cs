/*
 * Checks the master dialogue and evaluation scenes from outside. Each test starts a fresh Game,
 * which reseeds UnityEngine.Random with the given seed. It then sets progress fields on P before
 * any wait lets the scene's timed code run. Finally it advances time and input with Do and asserts
 * on printed lines, loaded scenes and the fields the scene leaves behind.
 */
using System.IO;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

public class DialogueTests
{
    /// <summary>
    /// LevelStart runs before the three assignments, so whatever it leaves in scene, lastScene and
    /// success is replaced by the test's values.
    /// </summary>
    static Game Master(int scene, int lastScene, int success, int seed = 1)
    {
        var g = new Game("SceneMasterDialogue", seed: seed);
        P.LevelStart();
        P.scene = scene; P.lastScene = lastScene; P.success = success;
        return g;
    }

    [Fact]
    public void MasterChoosesTheConversationFromTheProgress()
    {
        // With every field at zero, the choice falls between 6.9 and 7.1 seconds: nothing is
        // chosen at 6.9, and the start conversation is printed by 7.1.
        var g = Master(0, 0, 0).Do("wait 6.9");
        Assert.False(g.Printed("Choosing Conv"));
        g.Do("wait 0.2");
        Assert.True(g.Printed("Master: Start Conversation"));

        // After a sweep success on scene 1, Place1 must already sit on Comun within 0.1 seconds,
        // together with the worldview conversation.
        g = Master(1, P.SWEEP, 1).Do("wait 0.1");
        Assert.Equal(g.Find("Place1").transform.position, g.Find("Comun").transform.position);
        Assert.True(g.Printed("Master: Rel WorldView Conversation"));

        // Over seeds 1 to 8, scene 4 after a ZG success must end in a story or a plain success,
        // each at least once and nothing else. A story also sets storyNr to 1.
        int stories = 0, successes = 0;
        for (int seed = 1; seed <= 8; seed++)
        {
            g = Master(4, P.ZG, 1, seed).Do("wait 0.1");
            if (g.Printed("Master: StoryChild")) { stories++; Assert.Equal(1, P.storyNr); }
            else if (g.Printed("Master: Success")) successes++;
        }
        Assert.True(stories > 0 && successes > 0 && stories + successes == 8, stories + " " + successes);

        g = Master(5, P.MEDI, 0).Do("wait 0.1");
        Assert.True(g.Printed("Master: Failure"));
    }

    [Fact]
    public void NoStoryAfterARepeatOrOtherExercisesOrWhenNoneRemain()
    {
        // Each tuple is one case with no story: a repeated sweep, a previous exercise other than
        // sweep, or storyNr already at 4. Every case must print plain Success for seeds 1 to 6.
        for (int seed = 1; seed <= 6; seed++)
            foreach (var (last, again, nr) in new[] { (P.SWEEP, true, 0), (P.MEDI, false, 0), (P.GONG, false, 0), (P.SWEEP, false, 4) })
            {
                var g = Master(6, last, 1, seed);
                P.again = again; P.storyNr = nr;
                g.Do("wait 0.1");
                Assert.True(g.Printed("Master: Success"), last + " " + again + " " + nr);
            }
        // Stops at the first seed that prints Metta2. A pass also needs storyNr moved from 3 to 4.
        bool metta2 = false;
        for (int seed = 1; seed <= 8 && !metta2; seed++)
        {
            var g = Master(6, P.SWEEP, 1, seed);
            P.storyNr = 3;
            metta2 = g.Do("wait 0.1").Printed("Master: Metta2") && P.storyNr == 4;
        }
        Assert.True(metta2);
    }

    [Fact]
    public void RobeColourFollowsSuccessAll()
    {
        // Only these six values are checked: 3 already gives gray, and 22 and 40 both give white.
        foreach (var (all, colour) in new[] { (2, Color.black), (3, Color.gray), (10, Color.cyan), (21, Color.magenta), (22, Color.white), (40, Color.white) })
        {
            var g = Master(0, 0, 0);
            P.successAll = all;
            g.Do("wait 0.1");
            Assert.Equal(colour, g.Get<Dialog>("Dialog").cloth.color);
        }
    }

    [Fact]
    public void ConversationEndLoadsTheNextExerciseInOrderThenTheEvaluation()
    {
        // Scene n ends after 2.1 seconds with scene set to n+1 and lastScene to the tuple's
        // exercise, which loads 1.3 seconds later. Scene 23 leads to the gong just like scene 3.
        foreach (var (scene, next, last) in new[] { (1, "SceneMedi", P.MEDI), (2, "SceneZG", P.ZG), (3, "SceneGong", P.GONG), (4, "SceneSweep", P.SWEEP), (23, "SceneGong", P.GONG) })
        {
            var g = Master(scene, P.GONG, 1).Do("wait 2.1");
            Assert.True(g.Printed("Ending conversation with Master"));
            Assert.Equal(scene + 1, P.scene);
            Assert.Equal(last, P.lastScene);
            g.Do("wait 1.3");
            Assert.True(g.Printed("Scene loaded: " + next), next);
        }
        // After scene 24 the scene counter goes back to 0 and the evaluation loads instead of an
        // exercise.
        var e = Master(24, P.GONG, 1).Do("wait 3.4");
        Assert.Equal(0, P.scene);
        Assert.True(e.Printed("Scene loaded: SceneEval"));
    }

    [Fact]
    public void AFailedExerciseIsRepeatedOnceThenTheMasterSendsThePlayerOn()
    {
        foreach (var (last, scene, name) in new[] { (P.SWEEP, 5, "SceneSweep"), (P.MEDI, 6, "SceneMedi"), (P.ZG, 7, "SceneZG"), (P.GONG, 8, "SceneGong") })
        {
            // After the failure the level is one lower (2 to 1), scene and lastScene are
            // unchanged, and the same exercise scene is loaded exactly once.
            var g = Master(scene, last, 0);
            P.level[last] = 2; P.storyNr = P.storyAmount;
            g.Do("wait 2.4");
            Assert.True(g.Printed("Master: Failure") && g.Printed("Ending conversation with Master"));
            Assert.Equal(1, P.level[last]);
            Assert.Equal(scene, P.scene);
            Assert.Equal(last, P.lastScene);
            Assert.Equal(1, g.Count("Scene loaded: " + name));
        }

        // The fields are set 1.5 seconds after the start button, so the round becomes the gong at
        // scene 8. L ends that round, and the second master visit must print Success, move scene
        // to 9, keep the gong level at 2 and load the sweep.
        var t = new Game("SceneTitle").Do("click ButtonStart", "wait 1.5");
        P.scene = 8; P.lastScene = P.GONG; P.level[P.GONG] = 2; P.storyNr = P.storyAmount;
        t.Do("wait 9", "press L", "wait 7");
        Assert.Equal(2, t.Count("Scene loaded: SceneMasterDialogue"));
        Assert.True(t.Printed("Master: Success"));
        Assert.Equal(9, P.scene);
        Assert.Equal(2, P.level[P.GONG]);
        t.Do("wait 1.3");
        Assert.True(t.Printed("Scene loaded: SceneSweep"));
    }

    [Fact]
    public void EachStoryCountsTowardSuccessAndRecoloursTheRobe()
    {
        foreach (var (nr, story, bit) in new[] { (0, "StoryChild", 0.9f), (1, "Metta1", 0f), (2, "StoryThief", 0f), (3, "Metta2", 0f) })
        {
            // Every case uses seed 3 and success 0, so storyNr alone decides the story. Each story
            // raises successAll from 2 to 3, which turns the robe gray.
            var g = Master(4, P.ZG, 0, seed: 3);
            P.storyNr = nr; P.successAll = 2; P.successBit = 0.9f;
            g.Do("wait 0.1");
            Assert.True(g.Printed("Master: " + story) && g.Printed("SuccessAll: 3"), story);
            // successBit keeps 0.9 only after StoryChild; the other three stories reset it to 0.
            Assert.Equal(bit, P.successBit);
            Assert.Equal(Color.gray, g.Get<Dialog>("Dialog").cloth.color);
        }
    }

    [Fact]
    public void ScreenshotsAreNumberedAndEscapeOrADemoKeyLeadsToTheTitle()
    {
        // The new Game in the same folder resets the statics, so the printed 2 matches the two
        // shot files already there.
        var g = Master(0, 0, 0).Do("press F2", "press F2");
        Assert.True(File.Exists("Scrsht-CYTARIA-MasterDialogue-0.png") && File.Exists("Scrsht-CYTARIA-MasterDialogue-1.png"));
        g = new Game("SceneMasterDialogue", g.Folder).Do("wait 0.1", "press F2");
        Assert.True(g.Printed("ScrSht Nr set to: 2") && File.Exists("Scrsht-CYTARIA-MasterDialogue-2.png"));
        g.Do("press Escape", "wait 1.3");
        Assert.True(g.Printed("Scene loaded: SceneTitle"));

        g = Master(0, 0, 0);
        // With demo set, Space leads to the title and clears demo.
        P.demo = true;
        g.Do("wait 0.1", "press Space", "wait 1.3");
        Assert.False(P.demo);
        Assert.True(g.Printed("Scene loaded: SceneTitle"));
    }

    [Fact]
    public void EvaluationListsEachRankOnceAndLeadsBackToTheTitle()
    {
        var g = new Game("SceneEval");
        P.successAll = 12;
        g.Do("wait 0.1");
        // successAll 12 lists seven ranks, each once, with the last also shown large. With statics
        // at their first values, only Candidate is listed.
        Assert.Equal("Candidate\nApprentice\nNovice\nSeeker\nFinder\nDisciple\nKitchen Ancillary\n", g.Get<UnityEngine.UI.Text>("Rank").text);
        Assert.Equal("Kitchen Ancillary", g.Get<UnityEngine.UI.Text>("RankBig").text);
        g.Do("click ButtonReturn", "wait 1.3");
        Assert.True(g.Printed("Scene loaded: SceneTitle"));

        g = new Game("SceneEval").Do("wait 0.1");
        Assert.Equal("Candidate\n", g.Get<UnityEngine.UI.Text>("Rank").text);
        g.Do("gui Start", "wait 2.1");
        Assert.True(g.Printed("Scene loaded: SceneTitle"));
    }
}
