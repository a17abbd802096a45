// The host's start: builds the scenes, loads the first one (Boot, or the scene named as the
// argument) and runs the commands read from standard input until it ends.
using System;

string scene = args.Length > 0 ? args[0] : "Boot";
var commands = new Commands(Console.Out);
commands.Start(scene);
string line;
while ((line = Console.ReadLine()) != null)
{
	try { commands.Run(line); }
	catch (Exception e) { Console.WriteLine("'" + line + "' does not fit: " + e.Message); }
}
