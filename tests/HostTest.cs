using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene with a new player's game state, the prefabs and a seeded Random.
public abstract class HostTest
{
    // GameManager's fields as the game starts, taken before any test changes them.
    static readonly (FieldInfo, object)[] start =
        typeof(GameManager).GetFields(BindingFlags.Static | BindingFlags.Public).Select(f => (f, f.GetValue(null))).ToArray();

    protected HostTest()
    {
        SceneManager.onLoad = null;
        SceneManager.LoadScene("Test");
        foreach (var (field, value) in start)
            field.SetValue(null, value is Array a ? a.Clone() : value is IList ? Activator.CreateInstance(value.GetType()) : value);
        Time.timeScale = 1;
        UnityEngine.Random.InitState(1);
        Host.Prefabs();
    }

    protected static void Frame() => Engine.Frame(0.02f);

    protected static string Scene() => SceneManager.GetActiveScene().name;
}
