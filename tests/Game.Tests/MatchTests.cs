/*
 * Checks matches from the first click to the end: seats and names in each mode, the turn order,
 * dice faces, opening, moving, capturing and potting pucks, the win, and leaving. Most tests begin
 * with StartMatch. They force each roll's face with Roll, set pucks on squares with Place, and
 * move time on with RunUntil or a wait. Then they check live objects, the game's seats and the
 * printed lines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Handle = player_sc.playerHandle;

public class MatchTests : GameTest
{
    /// <summary>
    /// Each row lists seats 0 to 3, with null for an empty seat. The user's colour is the index of
    /// User, so with 3 players the user picks colour 1 and seat 0 stays empty.
    /// </summary>
    [Theory]
    [InlineData(2, new[] { "User", null, "Computer", null })]
    [InlineData(3, new[] { null, "User", "Computer1", "Computer2" })]
    [InlineData(4, new[] { "Computer3", "User", "Computer1", "Computer2" })]
    public void PlayWithTheComputerFillsTheSeatsAndShowsAnInterstitial(int players, string[] names)
    {
        StartMatch("playWithAI", players, names.ToList().IndexOf("User"));

        for (int seat = 0; seat < 4; seat++)
        {
            Assert.Equal(names[seat] != null, Seat(seat).isPlayable);
            Assert.Equal(names[seat] == "User", Seat(seat).isPlayer);
            if (names[seat] != null) Assert.Equal(names[seat], Seat(seat).name.text);
        }
        Assert.Null(Live("colorChoose"));
        Assert.Contains("[ad] interstitial", Output);
    }

    [Fact]
    public void PlayOfflineForTwoSeatsBothPlayersAtOnce()
    {
        // Two offline players on colour 1 are expected in seats 1 and 3, and the chosen seat
        // starts.
        StartMatch("playOffline", 2, 1);

        Assert.Equal("Player 1", Seat(1).name.text);
        Assert.Equal("Player 2", Seat(3).name.text);
        Assert.True(Seat(1).isPlayer && Seat(3).isPlayer);
        Assert.Equal(1, Game.passindex);
        Assert.Contains("[ad] interstitial", Output);
    }

    [Fact]
    public void PlayOfflineForThreeSeatsPicksColourByColour()
    {
        Start();
        // Three offline players choose one after another. After colours 2 and 0 the prompt asks
        // for player 3, the Red button is already gone, and there is no GM until the third pick.
        Do("click Guest", "click playOffline", "click onPlayerNo 3", "click onSelectColor 2", "click onSelectColor 0");

        Assert.Equal("Choose Player 3 puck color", Text("colorText"));
        Assert.Null(Live("Red button"));
        Assert.Null(Live("GM"));

        Do("click onSelectColor 3");
        // Names follow the order of picking: seat 2, picked first, is Player 1. Seat 1 stays
        // empty, and seat 3, picked last, has the first turn.
        Assert.Equal(new[] { "Player 2", "Player 1", "Player 3" }, new[] { 0, 2, 3 }.Select(s => Seat(s).name.text));
        Assert.False(Seat(1).isPlayable);
        Assert.Equal(3, Game.passindex);
        Assert.NotNull(Live("GM"));
        Assert.True(UI.colors[2].activeSelf);
    }

    [Fact]
    public void ATappedSixShowsItsValueAndRollsAgain()
    {
        StartMatch("playWithAI", 2, 0);

        Roll(0, 6);

        // The yellow dice icon shows the forced face, and a six keeps the turn at seat 0.
        Assert.Equal("dice 6", Live("Dice icon Yellow(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Handle.strike, Game.playerProgress);
        Assert.Equal(0, Game.passindex);
    }

    [Fact]
    public void WithNoOpenPuckANonSixPassesTheTurnAndTheComputerRollsByItself()
    {
        StartMatch("playWithAI", 2, 0);

        // Only seat 0 taps; for the computer's seat 2, Roll just forces the face. Each non-six
        // with no open puck hands the turn on.
        Roll(0, 4);
        Roll(2, 5);

        RunUntil(() => Game.passindex == 0 && Game.playerProgress == Handle.strike);
        Assert.Equal(0, Seat(0).openPuckCount + Seat(2).openPuckCount);
        Assert.Null(Live("Dice icon Red(Clone)"));
    }

    [Fact]
    public void TheTurnSkipsEmptySeatsHighlightsTheAvatarAndMovesTheDice()
    {
        StartMatch("playWithAI", 2, 0);
        // Records each dice position, frame by frame, while the turn goes from seat 0 to seat 2.
        // This proves the dice never stops at the empty seat 1.
        var dicePlaces = new HashSet<Vector3>();

        Roll(0, 4);
        RunUntil(() =>
        {
            dicePlaces.Add(Live("Dice").transform.position);
            return Game.passindex == 2;
        });

        Assert.DoesNotContain(Game.dicePos[1], dicePlaces);
        Assert.NotNull(Live("Red highlight"));
        Assert.Null(Live("Yellow highlight"));
        Assert.Equal(Color.white, Live("Red picture").GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.gray, Live("Yellow picture").GetComponent<SpriteRenderer>().color);
        Assert.Equal(Game.dicePos[2], Live("Dice").transform.position);
    }

    [Fact]
    public void ASixOpensTheTappedPuckWhileThePucksPulseAndTheNextValueMovesIt()
    {
        StartMatch("playWithAI", 2, 0);
        Roll(0, 6);
        // A six and then a three: the tapped puck opens and ends on square 4, while Yellow1 stays
        // off the board.
        Roll(0, 3);

        Do("wait 0.2");
        Assert.NotEqual(Vector3.one, Live("Yellow3").transform.localScale);
        Do("tap Yellow2");
        RunUntil(() => Game.playerProgress == Handle.waiting);

        Assert.Equal(4, Square("Yellow2"));
        Assert.Equal(-1, Square("Yellow1"));
        Assert.Equal(Vector3.one, Live("Yellow3").transform.localScale);
    }

    [Fact]
    public void TheComputerCapturesBeforeItMovesItsLeadingPuck()
    {
        StartMatch("playWithAI", 2, 0);
        // Yellow's 2 takes Yellow1 from 21 to 23. Red's 3 could then take Red1 from 20 to 23,
        // which is a capture, or Red2 from 30 to 33. The capture is expected.
        Place("Red1", 20);
        Place("Red2", 30);
        Place("Yellow1", 21);
        Roll(0, 2);

        Roll(2, 3);
        RunUntil(() => Game.passindex == 2 && Game.playerProgress == Handle.strike);

        Assert.Equal(23, Square("Red1"));
        Assert.Equal(30, Square("Red2"));
        Assert.Equal(-1, Square("Yellow1"));
    }

    [Fact]
    public void FourPottedPucksWinOnceWithTheWinPanelAndOneRewardedAd()
    {
        StartMatch("playWithAI", 2, 0);
        // Square 56 is past 51, so Place marks each puck as home. Each roll of 1 then pots one;
        // the first three are tapped and the last is not.
        foreach (string name in new[] { "Yellow1", "Yellow2", "Yellow3", "Yellow4" }) Place(name, 56);

        for (int potted = 0; potted < 4; potted++)
        {
            Roll(0, 1);
            string next = new[] { "Yellow1", "Yellow2", "Yellow3", "Yellow4" }.First(n => Live(n) != null && Square(n) == 56);
            if (potted < 3) Do("tap " + next);
            RunUntil(() => Game.playerProgress is Handle.strike or Handle.waiting);
        }
        Do("wait 1");

        Assert.Equal("You Won", Text("wintext"));
        Assert.Equal("win", Live("winimage").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("Yellow puck", Live("Yellow potted 4").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(Live("Dice"));
        // Exactly one rewarded-ad line shows the win is handled once.
        Assert.Single(Output.Split('\n'), line => line.StartsWith("[ad] rewarded video"));
    }

    [Fact]
    public void BackFromAMatchLoadsTheMenuAnew()
    {
        StartMatch("playWithAI", 2, 0);
        // The old interface object must be destroyed once the menu scene is built again, and the
        // menu stays frozen at time scale 0.
        GameObject oldUi = UI.gameObject;

        Do("click OnBackClick", "wait 0.1");

        Assert.True(oldUi == null);
        Assert.Null(Live("GM"));
        Assert.NotNull(Live("MainScreen"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LeavingTheGameNoResumesItAndYesLoadsTheMenu()
    {
        StartMatch("playWithAI", 2, 0);
        // Opens the quit panel and freezes time by hand. No must hide the panel and restore time
        // scale 1; Yes must end the match and show the sign-in page.
        UI.quitpanel.SetActive(true);
        Time.timeScale = 0;

        Do("click GameleftNo");
        Assert.Null(Live("quitpanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Live("GM"));

        Do("click GameleftYes");
        Assert.Null(Live("GM"));
        Assert.NotNull(Live("fbpage"));
    }
}
