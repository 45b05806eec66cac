// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUISkin); not Unity.
// Nothing is drawn or laid out: draws are recorded in Engine.Drawn, and a button is "pressed" by the host's
// click; layout groups only check that they are called inside OnGUI.
using System;

namespace UnityEngine
{
    public class GUISkin : ScriptableObject
    {
    }

    public static class GUI
    {
        public static Color contentColor;

        static GUI()
        {
            Engine.OnReset += Reset;
            Reset();
        }

        static void Reset()
        {
            contentColor = Color.white;
        }

        public static GUISkin skin
        {
            set => Check();
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw("texture:" + (image == null ? "" : image.name));
        }

        internal static void Check()
        {
            if (!Engine.InOnGUI)
            {
                throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
            }
        }

        internal static void Draw(string what)
        {
            Check();
            Engine.Drawn.Add(what);
        }

        internal static bool Button(string text)
        {
            Draw("button:" + text);
            if (Engine.Clicked != text)
            {
                return false;
            }
            Engine.Clicked = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) => GUI.Check();

        public static void EndArea() => GUI.Check();

        public static void BeginVertical() => GUI.Check();

        public static void EndVertical() => GUI.Check();

        public static void Label(string text) => GUI.Draw("label:" + text);

        public static bool Button(string text) => GUI.Button(text);
    }
}
