using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes through the host's driver, as a new start each time.</summary>
static class Game
{
    /// <summary>Loads the scene, runs its first frame and forgets what that printed.</summary>
    public static void Load(string scene)
    {
        Driver.Reset();
        Scenes.Register();
        Driver.LoadScene(scene);
        Driver.Frame();
        Driver.Lines.Clear();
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
}
