using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared state (every static of the game, the stand-ins and the scene
/// back to its first value) in a freshly built scene, with the console captured.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter console = new StringWriter();
    protected static int Coins { get { return PlayerPrefs.GetInt("vc"); } }

    static readonly List<(FieldInfo field, object value)> firstValues = new List<(FieldInfo, object)>();

    static SceneTest()
    {
        foreach (Assembly assembly in new[] { typeof(ScoreManager).Assembly, typeof(Scene).Assembly })
            foreach (Type type in assembly.GetTypes())
                if (!type.ContainsGenericParameters)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!field.IsLiteral && !field.IsInitOnly) firstValues.Add((field, field.GetValue(null)));
    }

    protected SceneTest()
    {
        // Values are kept as they were; a list, dictionary or other store starts again empty.
        foreach ((FieldInfo field, object value) in firstValues)
            field.SetValue(null, value == null || value is string || value is Array || value.GetType().IsValueType
                ? value : Activator.CreateInstance(value.GetType()));
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
        Directory.SetCurrentDirectory(dir);
        Console.SetOut(console);
        Scene.Build("Menu");
    }
}
