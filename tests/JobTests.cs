using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 10, one test each, run through the host as a player would.</summary>
public class JobTests
{
    [Fact]
    public void StartUpWritesTheSaveFileAndShowsTheLocks()
    {
        Run.Fresh();
        Assert.Equal(new[] { "0" }, Run.Saved().Where(p => p.Value).Select(p => p.Key));
        Assert.Equal(15, Run.Saved().Count);
        Assert.False(Run.At("menu/levelPanel/1/Image").activeSelf);
        Assert.All(Enumerable.Range(2, 14), i => Assert.True(Run.At("menu/levelPanel/" + i + "/Image").activeSelf));
        Assert.False(Run.At("GameCtrl/hat1/lock").activeSelf);
        Assert.All(Enumerable.Range(2, 5), i => Assert.True(Run.At("GameCtrl/hat" + i + "/lock").activeSelf));
        Assert.True(Run.At("menu").GetComponent<AudioSource>().isPlaying);
    }
}
