using System;
using System.IO;

namespace Host
{
    /// <summary>
    /// Start command: starts the DynamoDB stand-in, boots the game to its menu, then runs one
    /// command a line from the file named by the first argument, or from standard input. "help"
    /// lists the commands.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool fromFile = args.Length > 0 && File.Exists(args[0]);
            TextReader input = fromFile ? File.OpenText(args[0]) : Console.In;
            // Echo commands that don't come from a person typing, so the output reads on its own.
            bool echo = fromFile || Console.IsInputRedirected;

            try
            {
                DynamoStandIn.EnsureRunning();
            }
            catch (Exception e)
            {
                // The game still runs; ranked scores then report the server as unreachable.
                Console.WriteLine("dynamodb stand-in not started: " + e.Message);
            }
            Console.Write(Game.Boot());
            string line;
            while (!Game.Quit && (line = input.ReadLine()) != null)
            {
                if (echo && line.Trim().Length > 0)
                    Console.WriteLine("> " + line.Trim());
                Console.Write(Game.Run(line));
            }
            return 0;
        }
    }
}
