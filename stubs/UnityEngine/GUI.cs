// Stands in for the Unity engine's immediate-mode GUI. Nothing is drawn: each frame's buttons are
// recorded for the host to show, and a host click goes to the first button drawn under it.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = new Color(1, 1, 1, 1);

        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Engine.Button(position, text);
        }

        // A texture button shows as its texture's name.
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Engine.Button(position, image == null ? "" : image.name);
        }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }
}
