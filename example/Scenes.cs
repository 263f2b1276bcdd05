using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene table: what each scene holds, built anew each time it loads.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Driver.AddScene("Menu", () =>
        {
            GameObject menu = new GameObject("MainMenu");
            Add<MainMenuScript>(menu);
            Add<AdmobManager>(menu);
            Add<LockLevel>(new GameObject("LockLevel"));
            Add<GooglePlayCenterWrapper>(new GameObject("GooglePlay"));
        });
        Driver.AddScene("inters", () => Add<inters>(new GameObject("Inters")));
        Driver.AddScene("World1", () => Menu<LevelSelectionScript>("LevelSelection"));
        Driver.AddScene("GameOver", () => Menu<GameOverMenu>("GameOverMenu"));
        Driver.AddScene("Main", () => Menu<MainMenuHandler>("MainMenu"));
        Driver.AddScene("Exit", () => Menu<ExitMenu>("ExitMenu"));
    }

    static void Menu<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject menu = new GameObject(name);
        Add<T>(menu);
        Add<AdmobManager>(menu);
    }

    /// <summary>
    /// Adds the component and gives each of its empty texture fields a blank placeholder named
    /// after the field.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (typeof(Texture).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
                field.SetValue(component, new Texture2D(1, 1) { name = field.Name });
        return component;
    }
}
