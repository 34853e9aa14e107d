using System;

// Loads the main scene, then plays it from one command a line until quit or the end of input. An
// optional first argument seeds Random, so a run can be played again.
var game = new Game(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
Console.WriteLine(game.View());
string line;
while ((line = Console.ReadLine()) != null)
{
    string screen = game.Do(line);
    if (screen == null)
        break;
    Console.WriteLine("> " + line);
    Console.WriteLine(screen);
}
