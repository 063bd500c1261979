using System;
using System.IO;
using UnityEngine;

// The example host: its first argument is the save folder (else the working folder); it reads one
// command a line until the input ends or the game quits.
Host host = new Host(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
    {
        Console.WriteLine("> " + line);
    }
    string answer = host.Do(line);
    if (answer != "")
    {
        Console.WriteLine(answer);
    }
}
