// The host's side of the engine stand-in (not a Unity API): what Unity's player would do for the game's
// scripts, driven by the example program and the tests: scenes, prefabs, frames, input, log, IMGUI clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EngineHost
{
    public static class Host
    {
        // Clears every object, setting, prefab, preference, input and record, as at a fresh start.
        public static void Reset()
        {
            Engine.ResetAll();
            Application.scenes.Clear(); Application.builders.Clear(); Application.openedUrls.Clear();
            Application.quit = false; Application.platform = RuntimePlatform.LinuxPlayer; Application.systemLanguage = SystemLanguage.English;
            Resources.registered.Clear();
            PlayerPrefs.values.Clear(); PlayerPrefs.file = null;
            Input.Reset();
            Debug.log.Clear(); Debug.errors.Clear();
            Time.time = 0f; Time.deltaTime = 0f; Time.timeScale = 1f;
            UnityEngine.Random.InitState(1);
        }

        // Scenes are numbered in the order they are registered (the first is index 0).
        public static void RegisterScene(string name, Action build)
        {
            if (!Application.scenes.Contains(name)) Application.scenes.Add(name);
            Application.builders[name] = build;
        }

        public static void LoadScene(string name) { Application.LoadNow(name); }

        // A prefab: an asset object that is not in the scene; its children are assets too.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        public static void RegisterPrefab(string path, GameObject prefab) { Resources.registered[path] = prefab; }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void Tilt(float x) { Input.acceleration = new Vector3(x, Input.acceleration.y, Input.acceleration.z); }

        // Touches: a new touch begins at a screen point; Release ends every touch in the next frame.
        public static void Touch(Vector2 position) { Input.touchList.Add(new UnityEngine.Touch { position = position, phase = TouchPhase.Began }); }
        public static void Release()
        {
            for (int i = 0; i < Input.touchList.Count; i++) { UnityEngine.Touch t = Input.touchList[i]; t.phase = TouchPhase.Ended; Input.touchList[i] = t; }
        }

        public static void Click(string label) { Engine.Clicked = label; }
        public static IReadOnlyList<string> Drawn { get { return Engine.Drawn; } }
        public static IReadOnlyList<string> Log { get { return Debug.log; } }
        public static IReadOnlyList<string> Errors { get { return Debug.errors; } }
        public static IReadOnlyList<string> OpenedUrls { get { return Application.openedUrls; } }
        public static bool QuitCalled { get { return Application.quit; } }
        public static Action<string> OnLog { set { Debug.onLog = value; } }
        public static Action<string> OnError { set { Debug.onError = value; } }

        // PlayerPrefs are read from this file now and written there on PlayerPrefs.Save.
        public static void UsePrefsFile(string path) { PlayerPrefs.Load(path); }

        // Every scene object by name, inactive ones included (for the host's show/set commands).
        public static GameObject FindAny(string name) { return Engine.Scene().FirstOrDefault(g => g.name == name); }
        public static IEnumerable<GameObject> SceneObjects { get { return Engine.Scene(); } }
    }
}
