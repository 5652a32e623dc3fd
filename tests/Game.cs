using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs a scene built by the start on commands, as the start does, and returns what it printed.</summary>
static class Game
{
    static StringWriter output;

    /// <summary>What the running scene has printed so far.</summary>
    public static string Printed => output.ToString();

    // The commands come from an iterator, so a test can look at the scene between them.
    public static string Play(IEnumerable<string> commands)
    {
        TextWriter console = Console.Out;
        Console.SetOut(output = new StringWriter());
        try
        {
            Engine.Run(new Commands { lines = commands.GetEnumerator() });
        }
        finally
        {
            Console.SetOut(console);
        }
        return Printed;
    }

    class Commands : TextReader
    {
        public IEnumerator<string> lines;
        public override string ReadLine() => lines.MoveNext() ? lines.Current : null;
    }
}
