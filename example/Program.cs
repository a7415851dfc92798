using System;
using UnityEngine;

/// <summary>
/// The start: does the engine host's part for one tower-defense scene. Reads the player's input from
/// standard input, one command a line, and prints the game's state after each:
///   press &lt;Method&gt;                      a UI button: that public handler on the control object's scripts
///   touch &lt;Began|Moved|Stationary|Ended&gt; &lt;x&gt; &lt;y&gt;   one frame with a finger at that screen point
///   wait &lt;seconds&gt;                     runs frames
/// </summary>
public static class Program
{
    public static void Main()
    {
        Engine.Reset();
        var scene = TowerDefenseScene.Build();
        Engine.Step();
        Console.WriteLine("start: " + Status(scene));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0 || word[0].StartsWith("#")) continue;
            switch (word[0])
            {
                case "press":
                    Engine.Send(scene.control, word[1]);
                    Engine.Step();
                    break;
                case "touch":
                    Input.SetTouches(new Touch { phase = Enum.Parse<TouchPhase>(word[1]), position = new Vector2(float.Parse(word[2]), float.Parse(word[3])) });
                    Engine.Step();
                    Input.SetTouches();
                    break;
                case "wait":
                    Engine.Run(float.Parse(word[1]));
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    continue;
            }
            Console.WriteLine(line.Trim() + ": " + Status(scene));
        }
    }

    public static string Status(TowerDefenseScene scene) =>
        $"money {moneymanager.currentmoney} | lives {scene.money.lives} | wave {wavespawner3.waveshow} | kills {trackPR.mostkills}" +
        $" | defenses {GameObject.FindGameObjectsWithTag("Player").Length} | enemies {GameObject.FindGameObjectsWithTag("enemy").Length}";
}
