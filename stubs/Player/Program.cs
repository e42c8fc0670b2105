// Stands in for the Unity player: creates what the start scene holds, the UI root "UIMain" with
// its UIBase.UIMain component, the input blocker and the root GameObject with the game's start component
// (NHandler.Main), each found by name as a scene names its scripts, then runs frames at the pace
// that Time advances by, until the given count is reached or the game quits. The user's actions come
// on standard input, one a line, and are handed to the game as the device's touch screen and keyboard
// would: "wait N" runs N frames, "tap NAME" touches the active object of that name (or path A/B/C;
// NAME#N the N-th of them),
// "key NAME" presses a KeyCode, "type TEXT" types into the on-screen keyboard, "drag NAME FRACTION" takes
// the thumb of the slider NAME to that fraction of its bar and lets go; "tap NAME N" and
// "key NAME N" hold the touch or key for N frames more, as a finger or key held down. When the input ends, the
// remaining frames run.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Player
{
    static class Program
    {
        static int frames;
        static int frame;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static TimeSpan due;

        static int Main(string[] args)
        {
            frames = args.Length > 0 ? int.Parse(args[0]) : 300;

            Type main = Type.GetType("NHandler.Main, Assembly-CSharp");
            if (main == null || !typeof(MonoBehaviour).IsAssignableFrom(main))
            {
                Console.Error.WriteLine("NHandler.Main is not in the build yet.");
                return 1;
            }

            Type uiMain = Type.GetType("UIBase.UIMain, Assembly-CSharp");
            if (uiMain != null)
                new GameObject("UIMain").AddComponent(uiMain);

            // The scene's input blocker (UIBase.InputBlocker, which wakes as InputBlocker.Instance)
            // with its background panel, hidden until a window asks for it.
            Type inputBlocker = Type.GetType("UIBase.InputBlocker, Assembly-CSharp");
            if (inputBlocker != null)
            {
                GameObject blocker = new GameObject("InputBlocker");
                GameObject panel = new GameObject("Panel");
                panel.transform.parent = blocker.transform;
                panel.SetActive(false);
                inputBlocker.GetField("Panel").SetValue(blocker.AddComponent(inputBlocker), panel.AddComponent<UIPanel>());
            }

            GameObject root = new GameObject("Main");
            root.AddComponent(main);

            string line;
            while (!Over() && (line = Console.ReadLine()) != null)
            {
                Act(line.Trim());
            }
            while (!Over())
            {
                RunFrame();
            }
            Console.WriteLine("Player: " + frame + " frames" + (FrameLoop.QuitRequested ? ", the game quit." : "."));
            return 0;
        }

        static bool Over()
        {
            return frame >= frames || FrameLoop.QuitRequested;
        }

        static void Act(string line)
        {
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            int count;
            KeyCode key;
            switch (verb)
            {
                case "":
                    return;
                case "wait":
                    if (!int.TryParse(rest, out count))
                        break;
                    for (int i = 0; i < count && !Over(); i++)
                        RunFrame();
                    return;
                case "tap":
                    int held = Held(ref rest);
                    GameObject target = Find(rest);
                    if (target == null)
                    {
                        Console.WriteLine("Player: no active object " + rest + " to tap.");
                        return;
                    }
                    Input.Tap(target, held);
                    for (int i = 0; i < held + 2; i++)
                        RunFrame();
                    return;
                case "key":
                    held = Held(ref rest);
                    if (!Enum.TryParse(rest, out key))
                    {
                        Console.WriteLine("Player: no key " + rest + ".");
                        return;
                    }
                    Input.Press(key, held);
                    for (int i = 0; i < held + 2; i++)
                        RunFrame();
                    return;
                case "drag":
                    // The touch lands on the slider's thumb, moves it along the bar on the next
                    // frame and lets go on the one after, as a tap held one frame more.
                    int cut = rest.LastIndexOf(' ');
                    float fraction;
                    if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out fraction))
                        break;
                    rest = rest.Substring(0, cut).TrimEnd();
                    target = Find(rest);
                    UISlider[] sliders = target == null ? new UISlider[0] : target.GetComponents<UISlider>();
                    if (sliders.Length == 0)
                    {
                        Console.WriteLine("Player: no active slider " + rest + " to drag.");
                        return;
                    }
                    Input.Tap(target, 1);
                    RunFrame();
                    sliders[0].OnDragThumb(fraction);
                    RunFrame();
                    sliders[0].OnReleaseThumb();
                    RunFrame();
                    return;
                case "type":
                    if (!TouchScreenKeyboard.Type(rest))
                        Console.WriteLine("Player: no keyboard is open to type " + rest + ".");
                    return;
            }
            Console.WriteLine("Player: cannot read \"" + line + "\" (wait N, tap NAME [N], key NAME [N], type TEXT, drag NAME FRACTION).");
        }

        // "NAME N": the frames to hold, taken off the end of the line (0 when none is given).
        static int Held(ref string rest)
        {
            int space = rest.LastIndexOf(' ');
            int held;
            if (space < 0 || !int.TryParse(rest.Substring(space + 1), out held) || held < 0)
                return 0;
            rest = rest.Substring(0, space).TrimEnd();
            return held;
        }

        // "NAME#N" is the N-th active object of that name or path (the rows of a list share one name).
        static GameObject Find(string name)
        {
            int hash = name.LastIndexOf('#');
            int n;
            if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n))
                return GameObject.Find(name);
            string[] parts = name.Substring(0, hash).Split('/');
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                Transform p = t;
                int i = parts.Length - 1;
                for (; i >= 0 && p != null && p.name == parts[i]; i--)
                    p = p.parent;
                if (i < 0 && --n == 0)
                    return t.gameObject;
            }
            return null;
        }

        // One frame, then a sleep until its time is up, so real time keeps the pace of Time; a player
        // left waiting for input starts its pace again.
        static void RunFrame()
        {
            if (Over())
                return;
            if (due < clock.Elapsed)
                due = clock.Elapsed;
            due += TimeSpan.FromSeconds(Time.FrameStep);
            FrameLoop.RunFrame();
            frame++;
            TimeSpan left = due - clock.Elapsed;
            if (left > TimeSpan.Zero)
                Thread.Sleep(left);
        }
    }
}
