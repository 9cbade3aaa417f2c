using System;
using UnityEngine;

// The start: builds the game, loads the menu and turns each typed line into one step of play.
Host.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Host.Do(line);
}
