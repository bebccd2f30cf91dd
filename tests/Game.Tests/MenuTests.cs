/*
 * Checks the menu from a fresh start: sign-in and a returning account, guest play, links, share
 * and invite, the sound and music settings that outlast a restart, back and exit, and the sliding
 * buttons. Each test starts the host, clicks or waits with Do, and reads live objects, saved
 * settings and printed lines tagged [ad], [url], [android], [facebook] or [sound].
 */
using System;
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

    [Fact]
    public void AReturningAccountIsSignedInAgainAtTheStart()
    {
        // The account counts as returning because the stored token equals the user id from the
        // environment.
        Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", "42");
        Environment.SetEnvironmentVariable("FACEBOOK_USER_NAME", "Ada");
        prefrence_sc.setfbtoken("42");

        Start();

        Assert.Null(Live("fbpage"));
        Assert.Equal("Ada", Text("username"));
    }

    [Fact]
    public void AFirstStartWaitsOnTheSignInPage()
    {
        // A user id is set but no token is stored, so even after a second the page stays and the
        // token reads 0.
        Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", "42");

        Start();
        Do("wait 1");

        Assert.NotNull(Live("fbpage"));
        Assert.DoesNotContain("[facebook] signed in", Output);
        Assert.Equal("0", prefrence_sc.getfbtoken());
    }

    [Fact]
    public void FacebookSignInShowsTheNameAndPictureAndKeepsTheAccount()
    {
        Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", "42");
        Environment.SetEnvironmentVariable("FACEBOOK_USER_NAME", "Ada");
        Start();

        // The short wait lets the sign-in answer arrive, since it is given on the next frame.
        Do("click fbLogin", "wait 0.1");

        Assert.Null(Live("fbpage"));
        Assert.Equal("Ada", Text("username"));
        Assert.Equal("picture of Ada", UI.profilepicture.sprite.name);
        Assert.Equal("42", prefrence_sc.getfbtoken());
    }

    [Fact]
    public void ACancelledSignInLeavesTheMenuWithoutAName()
    {
        // GameTest clears the user id, so the sign-in is cancelled: the log says so and the name
        // stays empty.
        Start();

        Do("click fbLogin", "wait 0.1");

        Assert.Contains("[log] User cancelled login", Output);
        Assert.NotNull(Live("MainScreen"));
        Assert.Null(Live("loading"));
        Assert.Equal("", Text("username"));
    }

    [Fact]
    public void GuestLeavesTheSignInPageForTheMenu()
    {
        Start();

        Do("click Guest");

        Assert.Null(Live("fbpage"));
        Assert.NotNull(Live("MainScreen"));
    }

    [Theory]
    [InlineData("OnRateButtonClick", "[url] https://play.google.com/store/apps/details?id=com.lanrano.ludoclassicstar&hl=en")]
    [InlineData("OnMoreGameClick", "[url] https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en")]
    public void LinksOpenAfterTheClickAndTheMenuFreezesAgain(string button, string opened)
    {
        Start();

        Do("click " + button, "wait 0.2");

        Assert.Contains(opened, Output);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ShareSendsATextIntent()
    {
        Start();

        Do("click OnShareClick", "wait 0.2");

        // Share is seen only through the printed Android calls: the action, the text, and the
        // start of the activity.
        Assert.Contains("[android] android.content.Intent.setAction(\"android.content.Intent.ACTION_SEND\")", Output);
        Assert.Contains("[android] android.content.Intent.putExtra(\"android.content.Intent.EXTRA_TEXT\", \"https://play.google.com/store/apps/details?id=com.lanrano.ludoclassicstar&hl=en\")", Output);
        Assert.Contains("[android] com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", Output);
    }

    [Fact]
    public void InviteSendsTheStoreLink()
    {
        Start();

        Do("click FacebookInvite");

        Assert.Contains("[facebook] invite: https://play.google.com/store/apps/details?id=com.lanrano.ludoclassicstar&hl=en", Output);
    }

    [Fact]
    public void SettingsShowAndHideTheSoundAndMusicButtons()
    {
        Start();

        Do("click OnClicksetting");
        Assert.Equal("sound on", UI.soundbtn.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("music on", UI.musicbtn.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.NotNull(Live("soundbtn"));

        Do("click OnClicksetting");
        Assert.Null(Live("soundbtn"));
        Assert.Null(Live("musicbtn"));
    }

    [Fact]
    public void SoundOffSilencesTheClicksAndIsKeptAfterARestart()
    {
        Start();
        // The second Start reads the saved setting again, so the Guest click after it adds no
        // click sound.
        Do("click OnClicksetting", "click OnClickSound");
        Assert.Equal("sound off", UI.soundbtn.GetComponent<UnityEngine.UI.Image>().sprite.name);

        Start();
        // Splitting gives one more piece than there are clicks, for example 3 pieces for 2 clicks;
        // only a change in the count matters.
        int clicks = Output.Split("[sound] click").Length;
        Do("click Guest");

        Assert.Equal(1, prefrence_sc.Getsound());
        Assert.Equal(clicks, Output.Split("[sound] click").Length);
    }

    [Fact]
    public void MusicOffStopsItForThisAndTheNextStartAndOnPlaysIt()
    {
        Start();
        Do("click OnClicksetting", "click OnClickmusic");
        Assert.False(UI.bgmusic.isPlaying);

        // After a restart the music is still off. Switching it on plays it and leaves GetMusic at
        // 0.
        Start();
        Assert.False(UI.bgmusic.isPlaying);
        Do("click OnClicksetting", "click OnClickmusic");

        Assert.True(UI.bgmusic.isPlaying);
        Assert.Equal(0, prefrence_sc.GetMusic());
    }

    [Fact]
    public void BackGoesFromColoursToPlayersToTheMenuAndTheButtonsSlideInAgain()
    {
        Start();
        Do("click Guest", "click playWithAI", "wait 1", "click onPlayerNo 2");

        Do("click OnBackClick");
        Assert.NotNull(Live("playerChoose"));
        Assert.Null(Live("colorChoose"));
        // Going back leaves the player buttons left of the screen, ready to slide in again.
        Assert.True(Live("p2btn").transform.position.x < 0);

        Do("click OnBackClick");
        Assert.NotNull(Live("MainScreen"));
        Assert.Null(Live("playerChoose"));
        Do("wait 1");
        // After a second the button reaches x = 540, half of the 1080-pixel screen width.
        Assert.Equal(540, Live("aibtn").transform.position.x);
    }

    [Fact]
    public void BackOnTheMenuAsksToExitWithARewardedAd()
    {
        Start();
        // Back on the menu opens the exit popup with a rewarded ad. No closes it without quitting,
        // and Yes raises the quit flag.
        Do("click Guest", "click OnBackClick");
        Assert.NotNull(Live("exit_popup"));
        Assert.Contains("[ad] rewarded video", Output);

        Do("click Exit_no");
        Assert.Null(Live("exit_popup"));
        Assert.False(PlayerLoop.quit);

        Do("click OnBackClick", "click Exit_yes");
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void ButtonsSlideInAndTheBackgroundFitsTheScreen()
    {
        Start();
        Do("click Guest", "click playWithAI");
        // Right after the click the button is still sliding, left of 540.
        Assert.True(Live("p2btn").transform.position.x < 540);

        Do("wait 1");

        Assert.Equal(540, Live("p2btn").transform.position.x);
        // The height scale stays 10, and the width scale is that times the screen ratio: 10 / 1920
        // * 1080 = 5.625.
        Assert.Equal(new Vector3(10f / 1920 * 1080, 10, 1), Live("BG").transform.localScale);
    }
}
