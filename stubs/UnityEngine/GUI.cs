// Stands in for the Unity engine: immediate-mode GUI (nothing is drawn and no control is ever pressed).
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;

        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        public int fontSize { get; set; }

        public TextAnchor alignment { get; set; }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption(string kind, float value)
        {
            Kind = kind;
            Value = value;
        }

        internal string Kind { get; private set; }

        internal float Value { get; private set; }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static Color color { get; set; } = Color.white;

        public static bool enabled { get; set; } = true;
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption("Width", width);
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption("Height", height);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Label(text, null, options);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            // Nothing is drawn: the player has no screen.
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return false;
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            // Layout groups only arrange drawn controls, and nothing is drawn.
        }

        public static void BeginHorizontal(string style, params GUILayoutOption[] options)
        {
            // Layout groups only arrange drawn controls, and nothing is drawn.
        }

        public static void EndHorizontal()
        {
            // Layout groups only arrange drawn controls, and nothing is drawn.
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
            // Layout groups only arrange drawn controls, and nothing is drawn.
        }

        public static void EndVertical()
        {
            // Layout groups only arrange drawn controls, and nothing is drawn.
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            // Layout groups only arrange drawn controls, and nothing is drawn.
        }
    }
}
