using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartShowsTheSignInPageOverTheMenuWithMusicAndABanner()
    {
        Start();

        Assert.NotNull(Live("fbpage"));
        Assert.NotNull(Live("MainScreen"));
        Assert.True(UI.bgmusic.isPlaying);
        Assert.Contains("[ad] banner", Output);
    }
}
