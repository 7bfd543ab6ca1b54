using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game as the menu's Play button would, then plays commands read from standard
/// input, one a line: "tap X Y" (screen pixels), "press NAME" (a button), "wait S" (seconds).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Setup();
        MenuController.NewGame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            if (words[0] == "tap")
                Scenes.Tap(new Vector2(Number(1), Number(2)));
            else if (words[0] == "press" && GameObject.Find(words[1]) != null)
                Scenes.Press(words[1]);
            else if (words[0] == "wait")
                Scenes.Wait(Number(1));
            else
                Console.WriteLine("unknown command or button: " + line);
            Console.WriteLine(line + " -> " + Scenes.Show());
        }
    }
}
