using System;

/// <summary>
/// Starts the game at the Menu scene, then reads one command a line from standard input until it ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Host.Help);
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Host.Execute(line));
        }
    }
}
