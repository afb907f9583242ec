// Does Unity's part for the game: loads a scene (garage when none is named), then reads one command
// a line from standard input and prints what it does. See Shell for the commands.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        var shell = new Shell();
        Console.Write(shell.Run("load " + (args.Length > 0 ? args[0] : "garage")));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0) Console.Write(shell.Run(line));
        }
    }
}
