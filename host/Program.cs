// Starts the game headless and reads commands from standard input, one a line; end of input quits
// (as `quit`: OnApplicationQuit, which saves).
using System;

public static class Program
{
    public static void Main()
    {
        GameHost.Start();
        string line;
        while (!GameHost.Quit && (line = Console.ReadLine()) != null) GameHost.Command(line);
        // End of input closes the app, as the player would.
        if (!GameHost.Quit) GameHost.Command("quit");
    }
}
