// The player: loads the scene named on the command line, then reads commands, one a line, until
// the input ends or the game quits.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0) { Console.Error.WriteLine("usage: player SCENE"); return 2; }
            string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (!string.IsNullOrEmpty(data)) { Directory.CreateDirectory(data); Directory.SetCurrentDirectory(data); }
            var commands = new Commands();
            commands.Start(args[0]);
            // The scene's first frame runs before the first command, so that its scripts have started.
            EngineLoop.Frame();
            string line;
            while (!EngineLoop.Ended && (line = Console.ReadLine()) != null)
                commands.Execute(line);
            EngineLoop.End();
            return 0;
        }
    }
}
