using System;
using System.IO;

namespace Host
{
    /// <summary>
    /// Starts the game in scene 0 and plays it from standard input, or from the file named as the
    /// argument, until quit or the end of the input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            using var input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
            try
            {
                var commands = new Commands(Console.Out);
                string line;
                while ((line = input.ReadLine()) != null && commands.Run(line))
                {
                }
                return 0;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine($"the game stopped: {exception}");
                return 1;
            }
        }
    }
}
