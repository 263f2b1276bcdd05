using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes through the host's driver, as a new start each time.</summary>
static class Game
{
    /// <summary>Loads the scene with these prefs saved and a fixed seed, and runs its first frame.</summary>
    public static void Load(string scene, params (string key, int value)[] prefs)
    {
        Driver.Reset();
        foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
        Random.InitState(1);
        Scenes.Register();
        Driver.LoadScene(scene);
        Driver.Frame();
    }

    /// <summary>The lines printed by one frame with a click at X,Y.</summary>
    public static string[] Click(float x, float y)
    {
        int before = Driver.Lines.Count;
        Driver.Click(x, y);
        return Driver.Lines.Skip(before).ToArray();
    }

    public static string[] Tap(string key)
    {
        int before = Driver.Lines.Count;
        Driver.Tap(key);
        return Driver.Lines.Skip(before).ToArray();
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static GameObject[] Named(string name) => Driver.Objects.Where(o => o.name == name).ToArray();

    /// <summary>A private field of a script, read or set as the game's own code would.</summary>
    public static T Get<T>(object script, string field) => (T)Field(script, field).GetValue(script);

    public static void Set(object script, string field, object value) => Field(script, field).SetValue(script, value);

    static FieldInfo Field(object script, string field) => script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
}
