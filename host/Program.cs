// The start command: builds the scene, then reads one command a line from standard input
// (wait S, click TYPE[#N] METHOD [ARG], tap left|right, show, quit); the end of input quits.
using System;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Scene.Run(line)) return;
        }
        Scene.Run("quit");
    }
}
