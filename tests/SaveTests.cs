using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SaveTests : GameTest
{
    [Fact]
    public void SavedBallChoiceComesBackThroughPlayerPrefs()
    {
        Assert.Equal(1, SaveManager.Instance.state.left);
        SaveManager.Instance.state.left = 4;
        SaveManager.Instance.state.right = 9;
        SaveManager.Instance.Save();

        Restart();

        Assert.Equal(4, SaveManager.Instance.state.left);
        Assert.Equal(9, SaveManager.Instance.state.right);
    }

    [Fact]
    public void EachShapePastTheLineScoresOnce()
    {
        Click("PlayGame");
        HashSet<Block> crossed = new HashSet<Block>();
        for (int frame = 0; frame < 1000; frame++)
        {
            crossed.UnionWith(Scenes.Find<Block>().Where(b => b.transform.position.y <= -4.13f));
            Engine.Run(Engine.step);
        }

        Assert.True(crossed.Count > 3);
        Assert.Equal(crossed.Count, PlayGameScript.score);
    }
}
