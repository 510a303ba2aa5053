// The start of the player: builds the scene, opens the Menu, then carries out the commands typed on
// standard input one line at a time until `quit` or the end of the input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        GameScene.Build();
        UnityEngine.EngineLoop.Step();
        bool echo = Console.IsInputRedirected;
        if (!echo)
        {
            Console.WriteLine(TouchScreen.Usage);
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string command = line.Trim();
            if (command.Length == 0)
            {
                continue;
            }
            if (echo)
            {
                Console.WriteLine("> " + command);
            }
            string output;
            try
            {
                output = TouchScreen.Execute(command);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                output = "error: " + e.Message;
            }
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
            if (output == "bye")
            {
                break;
            }
        }
        return 0;
    }
}
