// Plays the stage from standard input, a line at a time: "<frames> [KeyCode ...]" holds those keys
// for that many frames; "click <object name>" clicks that button. Prints what a player sees after each.
using System;
using UnityEngine;

Stage.Build();
string input;
while ((input = Console.ReadLine()) != null)
{
    var words = input.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "click") Stage.Click(words[1]);
    else Stage.Play(int.Parse(words[0]), Array.ConvertAll(words[1..], w => Enum.Parse<KeyCode>(w)));
    Console.WriteLine(Stage.Show());
    if (Engine.sceneAsked == null) continue;
    if (Engine.sceneAsked != Stage.Name) break;
    Stage.Build();
}
