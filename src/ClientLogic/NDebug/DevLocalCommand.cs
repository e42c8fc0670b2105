/*
 * Runs developer console commands that change runtime settings while the game is running. Execute
 * takes the command word from `tokens[1]`, parses the remaining tokens as its arguments and passes
 * them to one handler. Handlers change engine settings, static fields of other subsystems, or
 * flags on this class, and most of them report the result through Notify. Static state lasts
 * between calls: the resolution captured on the first "res" command, and the HUD tester objects
 * together with the last enable and count values they were built with.
 */
using System;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NMessage;
using NBase.NProcess;
using NGameObject.NObject.NField.NAgent;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl.NMainInterface;
using UIBase.NComponent;
using UnityEngine;

namespace ClientLogic.NDebug
{
    public static class DevLocalCommand
    {
        /// <summary>
        /// Public toggles that other code reads. They are flipped by the "sprite" and "hideeft"
        /// commands.
        /// </summary>
        public static bool SkippUpdateIfNotChanged = false;
        public static bool EnableHideOthersEffect = false;

        /// <summary>
        /// A value of -1 means the base resolution has not been captured yet.
        /// </summary>
        private static int width = -1;
        private static int height = -1;

        /// <summary>
        /// `tokens[0]` is never read. Unknown commands do nothing. Parse errors and too few tokens
        /// throw, and the catch below turns the exception into a logged error, so a bad command
        /// never reaches the caller.
        /// </summary>
        public static void Execute(string[] tokens)
        {
            try
            {
                var command = tokens[1];

                switch(command)
                {
                    case "ez"       : SetEZAnimationPumpInterval(int.Parse(tokens[2])); break;
                    case "fps"      : SetApplicationFramerate(int.Parse(tokens[2])); break;
                    case "lazy"     : SetLazyUpdaterInterval(int.Parse(tokens[2])); break;
                    case "inst"     : SetMaximumInstantiationCountAtOnce(int.Parse(tokens[2])); break;
                    case "vsync"    : SetVSyncLevel(int.Parse(tokens[2])); break;
                    case "dfont"    : SetDamageFont(tokens[2], tokens[3]); break;
                    case "reposition"    : SetControllerPositionOffset(float.Parse(tokens[2])); break;
                    case "ringfx"    : SetRingFx(tokens); break;
                    case "hud"    : HudTest(int.Parse(tokens[2]), int.Parse(tokens[3]), float.Parse(tokens[4]), int.Parse(tokens[5])); break;
                    case "icon"     : IconTest(tokens[2]); break;
                    case "sprite"   : Sprite_SkippUpdateIfNotChanged(); break;
                    case "hideeft"  : Effect_EnableHideOthersEffect(); break;
                    case "gca" : GC_ToggleResourceReleaser(); break;
                    case "res" : SetResolution(int.Parse(tokens[2])); break;
                }
            }
            catch(Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Shows `msg` as a system message, using the message type registered under the code
        /// "Alert".
        /// </summary>
        private static void Notify(string msg)
        {
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(
                msg, 
                ClientLogic.Table.NFlyweight.NMessage.MessageType.Static.Instance.Container.SearchCode("Alert")
            );
        }

        /// <summary>
        /// Example: a captured width of 2000 with s = 50 gives w = (int)(2000 * 0.5) = 1000. The
        /// height is scaled the same way, and the result is applied in full-screen mode.
        /// </summary>
        private static void SetResolution(int s)
        {
            // 現在の画面解像度を取得
            if (width < 0 || height < 0)
            {
                width  = Screen.currentResolution.width;
                height = Screen.currentResolution.height;
            }

            // 解像度を指定
            if (100 < s)
            {
                s = 100;
            }
            var w = (int)(width  * (s * 0.01f));
            var h = (int)(height * (s * 0.01f));
            Notify("SetResolution : " + w + " x " + h);
            Screen.SetResolution(w, h, true);
        }

        private static void GC_ToggleResourceReleaser()
        {
            // Create is called only when the toggle turns on. Turning it off just clears the flag.
            ActiveResourceReleaser.activated = !ActiveResourceReleaser.activated;

            if (ActiveResourceReleaser.activated)
            {
                ActiveResourceReleaser.Create();
            }
            Notify("ActiveResourceReleaser : " + ActiveResourceReleaser.activated);
        }

        private static void Sprite_SkippUpdateIfNotChanged()
        {
            SkippUpdateIfNotChanged = !SkippUpdateIfNotChanged;
            Notify("SkippUpdateIfNotChanged : " + SkippUpdateIfNotChanged);
        }

        private static void Effect_EnableHideOthersEffect()
        {
            EnableHideOthersEffect = !EnableHideOthersEffect;
            Notify("EnableHideOthersEffect : " + EnableHideOthersEffect);
        }

        private static void SetLazyUpdaterInterval(int fps)
        {
            // Turns a rate per second into a period in seconds. For example, 20 gives 0.05.
            LazyUpdater.UpdateInterval = 1f / fps;
            Notify("LazyUpdater.UpdateInterval : " + LazyUpdater.UpdateInterval);
        }

        private static void SetMaximumInstantiationCountAtOnce(int maxcount)
        {
            // Sets how many objects the loader may instantiate in one batch.
            NBase.NProcess.NPerform.NPackage.AsyncState.Loaded.LoadedWorker.instantiateMaxCount = maxcount;
            Notify("LazyUpdater.UpdateInterval : " + maxcount);
        }

        private static void SetApplicationFramerate(int fps)
        {
            Application.targetFrameRate = fps;
            Notify("targetFrameRate : " + Application.targetFrameRate);
        }

        private static void SetEZAnimationPumpInterval(int fps)
        {
            // Turns a rate per second into a period in seconds. For example, 30 gives about
            // 0.0333.
            EzSpriteAnimationPump.animationPumpInterval = 1f / fps;
            Notify("animationPumpInterval : " + EzSpriteAnimationPump.animationPumpInterval);
        }

        private static void SetVSyncLevel(int vsync)
        {
            // Only 1 and 2 are passed through. Any other value, including negative numbers, sets
            // vSyncCount to 0.
            if (vsync == 1)
            {
                QualitySettings.vSyncCount = 1;
            }
            else if (vsync == 2)
            {
                QualitySettings.vSyncCount = 2;
            }
            else
            {
                QualitySettings.vSyncCount = 0;
            }
            Notify("QualitySettings.vSyncCount : " + QualitySettings.vSyncCount);
        }

        /// <summary>
        /// Only the "sim" type is handled, for example "dfont sim 0.5". Any other type does nothing
        /// and shows no message.
        /// </summary>
        private static void SetDamageFont(string type, string value)
        {
            switch(type)
            {
                case "sim" : 
                {
                    var interval = float.Parse(value);
                    DamageFontSimulator.Create(interval);
                    Notify("DamageFontSimulator : " + interval);
                }
                break;
            }
        }

        private static void SetControllerPositionOffset(float offset)
        {
            // Changes every loaded Reposition component: it sets the offset, switches on `develop`
            // and runs Execute again so the new offset takes effect at once.
            var components = GameObject.FindObjectsOfType<Reposition>();
            foreach (var c in components)
            {
                c.offset = offset;
                c.develop = true;
                c.Execute();
            }
            Notify("reposition to " + offset);
        }

        /// <summary>
        /// "0" turns the debug emission off and resets the multiplier to 1. "1" turns it on with
        /// the multiplier from `tokens[3]`. If that token is not a number, TryParse leaves the
        /// multiplier at 0. If `tokens[2]` or `tokens[3]` is missing, the exception goes to the
        /// catch in Execute.
        /// </summary>
        private static void SetRingFx(string[] tokens)
        {
            if (tokens != null && tokens.Length > 1)
            {
                switch(tokens[2])
                {
                    case "0":
                    {
                        CharacterEffect.DEBUG_EMISSION_ENABLE = false;
                        CharacterEffect.DEBUG_EMISSION_MULTIPLE = 1;
                        Notify(string.Format("RingFx : {0}, multiple({1})", "false", 1));
                    }
                    break;
                    case "1":
                    {
                        var multiple = 1;
                        int.TryParse(tokens[3], out multiple);
                        CharacterEffect.DEBUG_EMISSION_ENABLE = true;
                        CharacterEffect.DEBUG_EMISSION_MULTIPLE = multiple;
                        Notify(string.Format("RingFx : {0}, multiple({1})", "true", multiple));
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Stays null until the first "hud" command. After that it holds the tester objects built
        /// by the latest rebuild.
        /// </summary>
        private static List<GameObject> hudTesters;
        private static int prevenable;
        private static int prevmaxCount;
        /// <summary>
        /// Rebuilds the testers only when `enable` or `maxCount` changes. If both are the same as
        /// last time, it just pushes the new lifetime and emitCount to the existing testers.
        /// </summary>
        private static void HudTest(int enable, int maxCount, float lifetime, int emitCount)
        {
            // 테스트 생성
            if (hudTesters == null)
            {
                hudTesters = new List<GameObject>();
                prevenable = enable;
                prevmaxCount = maxCount;
            }
            else
            {
                // On the first call the previous values are recorded with the fresh list, so no
                // comparison is made.
                if (prevenable == enable && prevmaxCount == maxCount)
                {
                    // Testers destroyed elsewhere compare equal to null under Unity's equality
                    // rules, so they are skipped.
                    foreach (var target in hudTesters)
                    {
                        if (null != target)
                        {
                            var sc = target.GetComponent<HudTest>();
                            sc.lifetime  = lifetime;
                            sc.emitCount = emitCount;
                        }
                    }
                    return;
                }
                else
                {
                    prevenable = enable;
                    prevmaxCount = maxCount;

                    // Destroys the old testers right away so they are gone before any new ones are
                    // created.
                    foreach (var target in hudTesters)
                    {
                        if (null != target)
                        {
                            UnityEngine.Object.DestroyImmediate(target);
                        }
                    }
                    hudTesters.Clear();
                }
            }

            // 테스트 활성화
            if (enable == 0)
            {
                return;
            }

            var ring1 = "Fx/Object/CharacterEff/Cash_Ring_046_Starry_Spotlight_Ring/Cash_Ring_046_Starry_Spotlight_Ring_00";
            var ring2 = "Fx/Object/CharacterEff/Cash_Ring_046_Starry_Spotlight_Ring/Cash_Ring_046_Starry_Spotlight_Ring_01";
            var ring3 = "Fx/Object/CharacterEff/Cash_Ring_146_Amorian_Aura_Ring/Cash_Ring_146_Amorian_Aura_Ring_01";
            var ring4 = "Fx/Object/CharacterEff/Cash_Ring_146_Amorian_Aura_Ring/Cash_Ring_146_Amorian_Aura_Ring_02";

            // Builds four testers, one for each ring prefab path, all with a frame count of 2 and
            // the same pool size, lifetime and emit count.
            hudTest(ring1, maxCount, lifetime, emitCount, 2);
            hudTest(ring2, maxCount, lifetime, emitCount, 2);
            hudTest(ring3, maxCount, lifetime, emitCount, 2);
            hudTest(ring4, maxCount, lifetime, emitCount, 2);
        }

        /// <summary>
        /// Creates a new GameObject carrying a HudTest component, sets it up from the arguments and
        /// records it so the next rebuild can destroy it. `maxCount` becomes the initial pool size.
        /// </summary>
        private static void hudTest(string prefabPath, int maxCount, float lifetime, int emitCount, int frameCount)
        {
            var go = new GameObject("hudTester");
            var sc = go.AddComponent<HudTest>();
            sc.atlasPrefabPath = prefabPath;
            sc.frameCount = frameCount;
            sc.initialPoolSize = maxCount;
            sc.lifetime = lifetime;
            sc.emitCount = emitCount;
            hudTesters.Add(go);
        }

        private static void IconTest(string param)
        {
            // An unknown mode leaves `testMode` unchanged and shows no message.
            switch (param)
            {
                case "default"  : 
                {
                    CUIItemIcon.testMode = CUIItemIcon.TestMode.Default;
                    Notify("icon - default mode");
                }
                break;
                case "bilinear" : 
                {
                    CUIItemIcon.testMode = CUIItemIcon.TestMode.Bilinear;
                    Notify("icon - bilinear mode");
                }
                break;
                case "blur"     : 
                {
                    CUIItemIcon.testMode = CUIItemIcon.TestMode.Blur;
                    Notify("icon - background blur mode");
                }
                break;
            }
        }
    }
}
