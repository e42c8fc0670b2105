// Stands in for the Unity engine: Input, Touch and TouchScreenKeyboard: the device's touch screen,
// keys and on-screen keyboard, as the player hands on the user's actions (no mouse). Nothing is laid
// out, so a touch is resolved by the object it lands on (Physics.RaycastAll answers its colliders).
using System.Collections.Generic;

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
        private static Touch[] s_Touches = s_NoTouches;
        private static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        // Frames left that the touch, or each key, stays held before it is let go.
        private static int s_TouchHeld;
        private static readonly Dictionary<KeyCode, int> s_KeyHeld = new Dictionary<KeyCode, int>();

        // The object under the current touch.
        internal static GameObject s_Touched;

        public static int touchCount { get { return s_Touches.Length; } }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool anyKey { get { return s_Keys.Count > 0; } }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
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
            return s_Keys.Contains(key);
        }

        // A finger lands on the object: the touch begins on the next frame, stays on it for the held
        // frames after that, and ends on the frame after them.
        internal static void Tap(GameObject target, int held = 0)
        {
            s_TouchHeld = held;
            Touch touch = new Touch();
            touch.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
            touch.phase = TouchPhase.Began;
            s_Touches = new Touch[] { touch };
            s_Touched = target;
        }

        // The key is down on the next frame, held for the given frames after it, and released then.
        internal static void Press(KeyCode key, int held = 0)
        {
            s_Keys.Add(key);
            s_KeyHeld[key] = held;
        }

        // Run at the end of each frame: a touch that began ends, one that ended lifts, keys are released.
        internal static void EndFrame()
        {
            if (s_Touches.Length > 0 && s_Touches[0].phase != TouchPhase.Ended && s_TouchHeld > 0)
            {
                s_TouchHeld--;
                s_Touches[0].phase = TouchPhase.Stationary;
            }
            else if (s_Touches.Length > 0 && s_Touches[0].phase != TouchPhase.Ended)
            {
                s_Touches[0].phase = TouchPhase.Ended;
            }
            else
            {
                s_Touches = s_NoTouches;
                s_Touched = null;
            }
            foreach (KeyCode key in new List<KeyCode>(s_Keys))
            {
                int held;
                if (s_KeyHeld.TryGetValue(key, out held) && held > 0)
                {
                    s_KeyHeld[key] = held - 1;
                    continue;
                }
                s_Keys.Remove(key);
                s_KeyHeld.Remove(key);
            }
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0
    }

    public class TouchScreenKeyboard
    {
        // The keyboard on the screen, the last one opened.
        private static TouchScreenKeyboard s_Shown;

        private TouchScreenKeyboard(string text)
        {
            this.text = text;
        }

        public static bool isSupported { get { return true; } }

        public string text { get; set; }

        public bool active { get; set; }

        public bool done { get; private set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
        {
            TouchScreenKeyboard keyboard = new TouchScreenKeyboard(text);
            keyboard.active = true;
            s_Shown = keyboard;
            return keyboard;
        }

        // The user types the text into the keyboard on the screen and presses done; false when none is shown.
        internal static bool Type(string text)
        {
            if (s_Shown == null || !s_Shown.active || s_Shown.done)
            {
                return false;
            }
            s_Shown.text = text;
            s_Shown.done = true;
            return true;
        }
    }
}
