// The game's start: boots the "Menu" scene and reads one command a line from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Boot();
        Console.WriteLine("Tower defence. Commands: " + Host.Commands + ".");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Do(line)) break;
        }
    }
}
