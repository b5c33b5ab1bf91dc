// The example host: reads commands from standard input and prints the screen after each.
using System;

var game = new Example.Game ();
Console.Write (game.Screen ());
string line;
while ((line = Console.ReadLine ()) != null && game.Run (line))
	Console.Write (game.Screen ());
game.Quit ();
