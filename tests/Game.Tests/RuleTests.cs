/*
 * Checks the board rules by playing short matches against the computer. Each test starts a two- or
 * four-seat match, sets pucks on chosen squares and forces dice values for a seat. It then steps
 * the game until a turn state or seat index is reached and asserts squares, screen positions,
 * open-puck counts and leftover dice. Yellow is seat 0 and Red is seat 2, as the seat choice in
 * the last test shows.
 */
using UnityEngine;
using Xunit;
using Handle = player_sc.playerHandle;

/// <summary>The rules that the moves rest on, with pucks put where each case needs them.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ACaptureSendsThePuckHomeAndGivesAnotherRoll()
    {
        StartMatch("playWithAI", 2, 0);
        Place("Yellow1", 10);
        Place("Red1", 13);

        // A 3 from square 10 lands on 13, where Red1 stands alone.
        Roll(0, 3);
        // Stopping on either state lets the asserts tell a capture (strike) from a plain move
        // (waiting).
        RunUntil(() => Game.playerProgress is Handle.strike or Handle.waiting);

        Assert.Equal(Handle.strike, Game.playerProgress);
        Assert.Equal(0, Game.passindex);
        Assert.Equal(13, Square("Yellow1"));
        // The captured puck must be back at a fixed home position, closed, and Red must have no
        // open pucks left.
        Assert.Equal(new Vector3(10, 5, 0), Live("Red1").transform.position);
        Assert.False(Puck("Red1").isOpen);
        Assert.Equal(0, Seat(2).openPuckCount);
    }

    /// <summary>On a safe square the puck that comes is set 0.5 to the left of the one there.</summary>
    [Theory]
    [InlineData(6, new[] { "Red1" }, 9, 0.5f)]
    [InlineData(10, new[] { "Red1", "Red2" }, 13, 0)]
    public void NoCaptureOnASafeSquareOrOnTwoOpponents(int from, string[] opponents, int to, float aside)
    {
        StartMatch("playWithAI", 2, 0);
        Place("Yellow1", from);
        foreach (string opponent in opponents) Place(opponent, to);

        // The roll is the distance between the squares: 9 - 6 = 3 and 13 - 10 = 3.
        Roll(0, to - from);
        RunUntil(() => Game.playerProgress == Handle.waiting);

        // In the first case Yellow1 stops 0.5 left of square 9. In the second it sits on square 13
        // itself, since aside is 0.
        Assert.Equal(Scene.SquarePosition(to) - new Vector3(aside, 0, 0), Live("Yellow1").transform.position);
        foreach (string opponent in opponents) Assert.Equal(to, Square(opponent));
        Assert.Equal(opponents.Length, Seat(2).openPuckCount);
    }

    [Theory]
    [InlineData(new[] { 48 })]
    [InlineData(new[] { 48, 55 })]
    public void ASixThenAValueThatNoPuckCanUsePassesTheTurnWithNothingThrown(int[] squares)
    {
        StartMatch("playWithAI", 2, 0);
        for (int i = 0; i < squares.Length; i++) Place("Yellow" + (i + 1), squares[i]);
        Roll(0, 6);
        // Both values are held for seat 0 before the tap uses them.
        Roll(0, 4);

        Do("tap Yellow1");
        RunUntil(() => Game.passindex == 2);

        // Yellow1 takes the 6 (48 + 6 = 54), and the 4 is discarded because no puck can use it.
        Assert.Equal(54, Square("Yellow1"));
        Assert.Empty(Seat(0).diceNo);
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void ASecondMoveOfATurnCapturesAfterAFirstOntoTwoOpponents()
    {
        StartMatch("playWithAI", 2, 0);
        Place("Yellow1", 10);
        Place("Red1", 16);
        Place("Red2", 16);
        Place("Red3", 20);
        // The tap spends the 6 first, 10 + 6 = 16, onto two Reds with no capture. The 4 then goes
        // 16 + 4 = 20 onto Red3 alone.
        Roll(0, 6);
        Roll(0, 4);

        Do("tap Yellow1");
        RunUntil(() => Game.playerProgress == Handle.strike);

        Assert.Equal(20, Square("Yellow1"));
        Assert.Equal(16, Square("Red1"));
        Assert.False(Puck("Red3").isOpen);
        Assert.Equal(2, Seat(2).openPuckCount);
    }

    /// <summary>
    /// Red, the computer, rolls a 3: a capture past its home square, no open puck that can use the
    /// value, and a closed puck just behind an opponent.
    /// </summary>
    [Theory]
    [InlineData(4, new[] { "Red1", "Red2", "Green1" }, new[] { 68, 10, 71 }, new[] { 68, 13, 71 })]
    [InlineData(2, new[] { "Red1", "Red2" }, new[] { 67, 68 }, new[] { 67, 68 })]
    [InlineData(2, new[] { "Red1", "Red2", "Yellow1" }, new[] { 9, 10, 32 }, new[] { 9, 13, 32 })]
    public void TheComputerMovesOnlyAnOpenPuckThatCanUseTheValueOrPasses(int players, string[] names, int[] from, int[] to)
    {
        StartMatch("playWithAI", players, 0);
        // Seat 0, and seat 1 in the four-seat case, throws a 4 so that the turn reaches Red.
        Roll(0, 4);
        if (players == 4) Roll(1, 4);
        for (int i = 0; i < names.Length; i++) Place(names[i], from[i]);

        Roll(2, 3);
        RunUntil(() => Game.passindex != 2);

        // Only Red2 may move, 10 to 13, in the first and third cases. In the second case nothing
        // moves.
        for (int i = 0; i < names.Length; i++) Assert.Equal(to[i], Square(names[i]));
        Assert.False(Puck("Red3").isOpen);
        Assert.Empty(Seat(2).diceNo);
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void AThirdSixLosesTheTurn()
    {
        StartMatch("playWithAI", 2, 0);

        // Three sixes in a row must end the turn with no dice kept and no puck opened.
        Roll(0, 6);
        Roll(0, 6);
        Roll(0, 6);

        Assert.Equal(Handle.waiting, Game.playerProgress);
        Assert.Empty(Seat(0).diceNo);
        Assert.Equal(0, Seat(0).openPuckCount);
        Do("wait 0.1");
        Assert.Null(Live("Dice icon Yellow(Clone)"));
    }

    [Fact]
    public void AMovePastTheHomeSquareIsRefused()
    {
        StartMatch("playWithAI", 2, 0);
        Place("Yellow1", 55);

        // 55 + 5 = 60 goes past home, so the puck stays at 55 and the value is dropped.
        Roll(0, 5);
        RunUntil(() => Game.passindex == 2);

        Assert.Equal(55, Square("Yellow1"));
        Assert.Empty(Seat(0).diceNo);
    }

    [Theory]
    [InlineData("Yellow1", 49, 5, 54)]
    [InlineData("Red1", 50, 4, 2)]
    [InlineData("Red1", 23, 5, 66)]
    public void MovesWrapTheLoopAndLapIntoTheHomeColumn(string name, int from, int roll, int to)
    {
        StartMatch("playWithAI", 2, 0);
        Place(name, from);
        int seat = name.StartsWith("Red") ? 2 : 0;
        // Yellow throws a 4 first so that Red gets the next roll.
        if (seat == 2) Roll(0, 4);

        Roll(seat, roll);
        RunUntil(() => Game.playerProgress == Handle.waiting);

        // The expected squares are 49 + 5 = 54 for Yellow. Red wraps from 50 to 2 and laps from 23
        // into its home column at 66.
        Assert.Equal(to, Square(name));
    }
}
