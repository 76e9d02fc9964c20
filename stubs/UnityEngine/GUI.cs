// A stand-in for the game engine, which can't be had here: its immediate-mode GUI records the
// labels and buttons drawn and answers a click (see Host.cs); nothing is rendered.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle label = new GUIStyle { name = "label" };
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin = new GUISkin();

        public static void Label(Rect position, string text, GUIStyle style) => Host.Drawn.Add(("label", text));

        public static bool Button(Rect position, string text) => Button(position, text, skin.button);

        // A button with no text is named by its style.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            string shown = text == "" ? style.name : text;
            Host.Drawn.Add(("button", shown));
            if (shown != Host.click)
                return false;
            Host.click = null;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            func(id);
            return clientRect;
        }
    }
}
