using System;
using UnityEngine;

// The example host plays the engine's part: it builds the scenes, starts in the main menu and runs
// the typed commands, one a line, until input ends.
Scenes.Register();
Host.Load("IXDEVEL_MainMenu");
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Commands.Run(line);
}
