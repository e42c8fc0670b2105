// Stands in for the Unity engine: Input, Touch and TouchScreenKeyboard (no device: no touches, no keys, no buttons).
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly Touch[] s_NoTouches = new Touch[0];

        public static int touchCount { get { return s_NoTouches.Length; } }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool anyKey { get { return false; } }

        public static Touch GetTouch(int index)
        {
            return s_NoTouches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0
    }

    public class TouchScreenKeyboard
    {
        private TouchScreenKeyboard(string text)
        {
            this.text = text;
        }

        public static bool isSupported { get { return false; } }

        public string text { get; set; }

        public bool active { get; set; }

        public bool done { get; private set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
        {
            TouchScreenKeyboard keyboard = new TouchScreenKeyboard(text);
            keyboard.active = true;
            return keyboard;
        }
    }
}
