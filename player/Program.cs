using System;
using System.Globalization;
using UnityEngine;

// The host's part: loads the scene and plays it from typed commands, one a line, until the input
// ends; "reset" loads the reset scene and runs one frame.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
if (args.Length > 0 && args[0] == "reset")
{
    Engine.Load(GameScene.ResetScene());
    Engine.Frame();
    return;
}
GameScene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Console.Write(Commands.Run(line));
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Engine.Log("bad command: " + line);
    }
}
