/*
 * Feeds example/play.txt to Program.Main as standard input, captures standard output and reads
 * numbers from the status lines. Line finds the first line for a command, and Value takes one
 * named number from it, so the asserts follow money, defenses, waves, kills and lives through the
 * play script.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The start: example/play.txt through Program, the scene's scripts running together for a minute.</summary>
public class ExampleTests : SceneTest
{
    /// <summary>
    /// Splits a line on '|' and takes the first part that starts with the name and a space or
    /// contains ": name ", then parses its last word; in "start: money 500 | wave 0", money gives
    /// 500.
    /// </summary>
    static int Value(string line, string name) =>
        int.Parse(line.Split('|').Select(p => p.Trim()).First(p => p.StartsWith(name + " ") || p.Contains(": " + name + " ")).Split(' ').Last());

    [Fact]
    public void PlayScriptBuysDefendsThroughTwoWavesAndSells()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "example", "play.txt"))) dir = Path.GetDirectoryName(dir);
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetIn(new StringReader(File.ReadAllText(Path.Combine(dir, "example", "play.txt"))));
        Console.SetOut(output);
        // The finally block puts the console output back even if Main throws, so later output is
        // not lost.
        try { Program.Main(); } finally { Console.SetOut(stdout); }
        var lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        string Line(string command) => lines.First(l => l.StartsWith(command + ":"));

        Assert.Equal(500, Value(Line("start"), "money"));
        Assert.Equal(480, Value(Line("press buildIt"), "money"));
        Assert.Equal(1, Value(Line("press buildIt"), "defenses"));
        var waves = Line("wait 45");
        Assert.Equal(2, Value(waves, "wave"));
        Assert.InRange(Value(waves, "kills"), 1, 3);
        // Three enemies are expected over two waves, each one not killed costing one of 20 lives.
        Assert.Equal(20 - (3 - Value(waves, "kills")), Value(waves, "lives"));
        var sold = Line("press Sell");
        // Selling gives back 10 of the 20 spent, so 480 becomes 490.
        Assert.Equal(490, Value(sold, "money"));
        Assert.Equal(0, Value(sold, "defenses"));
        var end = lines.Last();
        Assert.Equal(3, Value(end, "wave"));
        Assert.True(Value(end, "lives") < Value(waves, "lives"));
    }
}
