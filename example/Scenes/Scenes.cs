using EngineHost;
using UnityEngine;

// The game's scenes as the editor laid them out: the objects, names, tags and inspector values the
// scripts look up, with blank placeholders for art and sound. Each scene is built in its own file.
public static partial class Scenes
{
    public static void RegisterAll()
    {
        Host.RegisterScene("Garage", Garage);
        Host.RegisterScene("City", City);
        Host.RegisterScene("Drift", Drift);
        Host.RegisterScene("Japan", Japan);
        Host.RegisterScene("Online", Online);
        Host.RegisterScene("StartScene", StartScene);
    }

    // A fresh start: everything reset, the scenes registered, then the named scene loaded.
    public static void Start(string scene)
    {
        Host.Reset();
        RegisterAll();
        Host.LoadScene(scene);
    }

    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    // A UI object: a RectTransform under the given parent.
    public static GameObject UI(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }
}
