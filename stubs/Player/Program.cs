// Stands in for the Unity player: creates what the start scene holds, the UI root "UIMain" with
// its UIBase.UIMain component and the root GameObject with the game's start component
// (NHandler.Main), both found by name as a scene names its scripts, then runs frames until the
// given count is reached or the game quits.
using System;
using UnityEngine;

namespace Player
{
    static class Program
    {
        static int Main(string[] args)
        {
            int frames = args.Length > 0 ? int.Parse(args[0]) : 300;

            Type main = Type.GetType("NHandler.Main, Assembly-CSharp");
            if (main == null || !typeof(MonoBehaviour).IsAssignableFrom(main))
            {
                Console.Error.WriteLine("NHandler.Main is not in the build yet.");
                return 1;
            }

            Type uiMain = Type.GetType("UIBase.UIMain, Assembly-CSharp");
            if (uiMain != null)
                new GameObject("UIMain").AddComponent(uiMain);

            GameObject root = new GameObject("Main");
            root.AddComponent(main);

            int frame = 0;
            while (frame < frames && !FrameLoop.QuitRequested)
            {
                FrameLoop.RunFrame();
                frame++;
            }
            Console.WriteLine("Player: " + frame + " frames" + (FrameLoop.QuitRequested ? ", the game quit." : "."));
            return 0;
        }
    }
}
