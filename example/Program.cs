// The start: plays the engine's part as host, one command a line from standard input (see Host.run).
using System;
using UnityEngine;

Host.register_scenes();
Engine.load("Main");
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Host.run(line);
if (Engine.quit) Console.WriteLine("the app quit");
