// Starts the game headless and reads commands from standard input, one a line; end of input quits.
using System;

public static class Program
{
    public static void Main()
    {
        GameHost.Start();
        string line;
        while (!GameHost.Quit && (line = Console.ReadLine()) != null) GameHost.Command(line);
    }
}
