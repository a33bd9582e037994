using System;
using System.IO;

namespace Example
{
    public static class Program
    {
        /// <summary>Plays the commands of the file named as the argument, or of standard input.</summary>
        public static void Main(string[] args)
        {
            Host.Start();
            TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null) Host.Play(line);
            Host.Quit();
        }
    }
}
