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

        Roll(0, 3);
        RunUntil(() => Game.playerProgress is Handle.strike or Handle.waiting);

        Assert.Equal(Handle.strike, Game.playerProgress);
        Assert.Equal(0, Game.passindex);
        Assert.Equal(13, Square("Yellow1"));
        Assert.Equal(new Vector3(10, 5, 0), Live("Red1").transform.position);
        Assert.False(Puck("Red1").isOpen);
        Assert.Equal(0, Seat(2).openPuckCount);
    }

    [Theory]
    [InlineData(6, new[] { "Red1" }, 9)]
    [InlineData(10, new[] { "Red1", "Red2" }, 13)]
    public void NoCaptureOnASafeSquareOrOnTwoOpponents(int from, string[] opponents, int to)
    {
        StartMatch("playWithAI", 2, 0);
        Place("Yellow1", from);
        foreach (string opponent in opponents) Place(opponent, to);

        Roll(0, to - from);
        RunUntil(() => Game.playerProgress == Handle.waiting);

        Assert.Equal(to, Square("Yellow1"));
        foreach (string opponent in opponents) Assert.Equal(to, Square(opponent));
        Assert.Equal(opponents.Length, Seat(2).openPuckCount);
    }

    [Fact]
    public void AThirdSixLosesTheTurn()
    {
        StartMatch("playWithAI", 2, 0);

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
        if (seat == 2) Roll(0, 4);

        Roll(seat, roll);
        RunUntil(() => Game.playerProgress == Handle.waiting);

        Assert.Equal(to, Square(name));
    }
}
