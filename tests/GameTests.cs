/*
 * Drives the built game with typed commands and checks the scene line it prints after each one.
 * Play writes every command, closes input so that the game's read loop ends, and returns the
 * output split by line, so lines[i] is the scene after command i. The facts walk through picking
 * up cable ends, plugging them into sockets, power passing through the box, and switching worlds
 * around the door delay.
 */
using System.Diagnostics;
using Xunit;

// Each test plays the built game in a process of its own, since the engine stand-in's scene is static.
public class GameTests
{
    static string[] Play(params string[] lines)
    {
        using var game = Process.Start(new ProcessStartInfo("dotnet", typeof(CableEnd).Assembly.Location)
            { RedirectStandardInput = true, RedirectStandardOutput = true });
        game.StandardInput.Write(string.Join("\n", lines) + "\n");
        // Closing input ends the game's loop; without it the game would block on its next read and
        // ReadToEnd would never return.
        game.StandardInput.Close();
        // The output ends with a newline, so the array has one empty entry after the last scene
        // line.
        return game.StandardOutput.ReadToEnd().Split('\n');
    }

    // Plugs cable 1 into the power socket and into boxIn.
    static readonly string[] PowerToBox = { "use", "at 10", "use", "at 0", "use", "at 20", "use" };

    [Fact]
    public void TakingUpAnEndCarriesIt()
    {
        var lines = Play("use", "at 7");
        // Right after the use the end is still at <1, 0>; it follows the player from the next
        // frame on.
        Assert.StartsWith("player <0, 0> holds cable1a <1, 0> |", lines[0]);
        Assert.StartsWith("player <7, 0> holds cable1a <7, 0> |", lines[1]);
    }

    [Fact]
    public void UseWithNothingInReachDropsTheEnd()
    {
        // At x -20 nothing is in reach, so the use drops cable1a there, and back at 0 the use
        // takes cable1b.
        var lines = Play("use", "at -20", "use", "at 0", "use");
        Assert.StartsWith("player <-20, 0> holds nothing", lines[2]);
        Assert.StartsWith("player <0, 0> holds cable1b", lines[4]);
    }

    [Fact]
    public void AnEmptySocketTakesAnEndAndAnOccupiedOneRefuses()
    {
        var lines = Play([.. PowerToBox, "at 0", "use", "at 20", "use"]);
        Assert.Contains("holds nothing | power on boxIn | boxIn off power |", lines[6]);
        Assert.Contains("holds nothing | power on boxIn | boxIn on power |", lines[10]);
    }

    [Fact]
    public void TakingAPluggedEndOutFreesItsSocket()
    {
        var lines = Play([.. PowerToBox, "at 10", "use", "wait 0.02", "use"]);
        Assert.StartsWith("player <10, 0> holds cable1a <10, 0> | power on - | boxIn off - |", lines[9]);
        Assert.Contains("holds nothing | power on boxIn |", lines[10]);
    }

    [Fact]
    public void PowerRunsThroughCablesAndTheBox()
    {
        var lines = Play([.. PowerToBox, "at 0", "use", "at 30", "use", "at 0", "use", "at 50", "use", "wait 0.02"]);
        Assert.Contains("| boxIn on power | boxOut on bit1 | bit0 off - | bit1 on boxOut |", lines[15]);
        lines = Play("use", "at 30", "use", "at 0", "use", "at 20", "use", "wait 0.02");
        Assert.Contains("| boxIn off boxOut | boxOut off boxIn |", lines[7]);
    }

    [Fact]
    public void SwitchingWorldsShowsTheIndexAndLoadsBehindTheDoor()
    {
        var lines = Play("use", "at 10", "use", "at 0", "use", "at 40", "use", "switch", "switch", "use", "at 50",
            "use", "switch", "switch", "wait 0.94", "wait 0.02", "wait 0.02", "use", "switch", "wait 1.02");
        // ForestRoot sits at the origin (100, 5) plus the level's (1, 2).
        Assert.EndsWith("| text 1 | world ForestRoot <101, 7> | door open", lines[7]);
        Assert.Equal(lines[7], lines[8]);
        Assert.EndsWith("| text 2 | world ForestRoot <101, 7> | door shut", lines[14]);
        Assert.EndsWith("| world none | door shut", lines[15]);
        Assert.EndsWith("| world CaveRoot <101, 7> | door open", lines[16]);
        Assert.EndsWith("| text 0 | world none | door shut", lines[19]);
    }
}
