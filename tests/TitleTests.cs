using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void StartButtonResetsProgressAndFadesIntoTheMaster()
    {
        var g = new Game("SceneTitle");
        P.level[P.GONG] = 3; P.scene = 5;
        g.Do("click ButtonStart", "wait 2");
        Assert.Equal(0, P.level[P.GONG]);
        Assert.Equal(0, P.scene);
        Assert.True(g.Printed("SceneMasterDialogue"), string.Join("\n", g.Lines));
    }

    [Fact]
    public void EscapeQuits()
    {
        var g = new Game("SceneTitle");
        g.Do("press Escape");
        Assert.True(EngineLoop.Ended);
    }
}
