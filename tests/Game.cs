// Runs the game through the player's own commands in a fresh folder, with the statics of the
// game's scripts back at their first values, and keeps every line it prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    public readonly List<string> Lines = new List<string>();
    public readonly Player.Commands Commands = new Player.Commands();
    public readonly string Folder;

    public Game(string scene, string folder = null, int seed = 1)
    {
        Folder = folder ?? Directory.CreateTempSubdirectory("game").FullName;
        Directory.SetCurrentDirectory(Folder);
        EngineLoop.Reset();
        ResetStatics();
        UnityEngine.Random.InitState(seed);
        Commands.Print = Lines.Add;
        Commands.Start(scene);
    }

    static Dictionary<FieldInfo, object> first;

    /// <summary>Every static field of the game's own scripts back to its first value.</summary>
    static void ResetStatics()
    {
        if (first == null)
        {
            first = new Dictionary<FieldInfo, object>();
            foreach (var t in typeof(P).Assembly.GetTypes().Where(t => t.Namespace == null && !t.IsGenericTypeDefinition))
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) first[f] = Copy(f.GetValue(null));
            }
        }
        foreach (var kv in first) kv.Key.SetValue(null, Copy(kv.Value));
    }

    static object Copy(object v) => v is Array a ? a.Clone() : v;

    public Game Do(params string[] commands)
    {
        foreach (var c in commands) Commands.Execute(c);
        return this;
    }

    public GameObject Find(string name) => EngineLoop.FindAny(name);
    public T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
    public bool Printed(string text) => Lines.Any(l => l.Contains(text));
    public int Count(string text) => Lines.Count(l => l.Contains(text));
}
