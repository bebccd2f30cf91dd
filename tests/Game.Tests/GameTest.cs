using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, like the engine: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the host for each test, with its own saved settings and no Facebook account,
/// and what the game prints kept for the test to read.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", null);
        Environment.SetEnvironmentVariable("FACEBOOK_USER_NAME", null);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected string Output => output.ToString();

    protected static void Start() => Program.Start();

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    protected static GameObject Live(string name) => PlayerLoop.liveObjects.FirstOrDefault(o => o.name == name);

    protected static UI_Manager UI => PlayerLoop.liveObjects.Select(o => o.GetComponent<UI_Manager>()).First(u => u != null);

    protected static player_sc Game => UI.GM.GetComponent<player_sc>();

    protected static MyPlayer Seat(int index) => Game.Players[index];

    protected static puck Puck(string name) => Live(name).GetComponent<puck>();

    protected static string Text(string name) => Live(name)?.GetComponent<UnityEngine.UI.Text>()?.text ?? Live(name)?.GetComponent<TextMesh>()?.text;

    /// <summary>Starts a match from the menu, as a player does.</summary>
    protected static void StartMatch(string mode, int players, int colour)
    {
        Start();
        Do("click Guest", "click " + mode, "click onPlayerNo " + players, "click onSelectColor " + colour);
    }

    protected static void RunUntil(Func<bool> condition, double seconds = 60)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < seconds * 60, "the game did not get there in " + seconds + " s");
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>
    /// The seat's next roll, by a tap on the dice or by the computer, landing on value: the face is
    /// picked while the dice spins, before dicestop reads it.
    /// </summary>
    protected static void Roll(int seat, int value)
    {
        RunUntil(() => Game.passindex == seat && Game.playerProgress is player_sc.playerHandle.strike or player_sc.playerHandle.striking);
        if (Seat(seat).isPlayer) Do("tap Dice");
        Assert.Equal(player_sc.playerHandle.striking, Game.playerProgress);
        Seat(seat).count = value;
        RunUntil(() => Game.playerProgress != player_sc.playerHandle.striking);
    }

    /// <summary>Puts an open puck on a square, as if earlier moves had taken it there.</summary>
    protected static void Place(string name, int square)
    {
        puck piece = Puck(name);
        if (!piece.isOpen) piece.player.openPuckCount++;
        piece.isOpen = true;
        piece.previousCount = square;
        piece.nextcount = square + 1;
        piece.player_start |= square < piece.startIndex;
        piece.isHome = square > 51;
        piece.roundcomplete = piece.isHome;
        piece.transform.position = Scene.SquarePosition(square);
    }

    /// <summary>The board square a puck stands on, or -1 off the board.</summary>
    protected static int Square(string name) => Scene.SquareAt(Live(name).transform.position);
}
