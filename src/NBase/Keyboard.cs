/*
 * Polls the keys of the current scene window once per update and turns their states into down,
 * held and up callbacks. A key bound to a UI button drives that button's Handler and moves the
 * button through the same Init and Pressed states as touch, under finger index -1. A key with no
 * button calls its own Handler. Lock stops all of this, including the text push, until Unlock is
 * called. Dual keys react only to combinations of the main code and a sub code.
 */
using NBase.NObject;
using UnityEngine;

namespace NBase
{
    namespace NProcess
    {
        namespace NUpdater
        {
            static class Keyboard
            {
                static bool isLock = false;
                public static bool IsLock { get { return isLock; } }
                public static void Lock() { isLock = true; }
                public static void Unlock() { isLock = false; }

                /// <summary>
                /// Records the press tick on the key and on its button, so long-down timing starts
                /// from this update. A key bound to a button needs that button's Handler to be set,
                /// because it is called without a check.
                /// </summary>
                static void downProcess(NObject.Keyboard.Key key)
                {
                    int tick = System.Environment.TickCount;
                    key.PressTick = tick;
                    key.LongDown = false;
                    {
                        if (null != key.Button)
                        {
                            key.Button.PressTick = tick;
                            key.Button.LongDown = false;
                            key.Button.Handler.OnDown();
                            NButton.Common.Down(-1, key.Button);
                        }
                        else
                        {
                            key.Handler.OnDown();
                        }
                    }
                }
                static void upProcess(NObject.Keyboard.Key key)
                {
                    if (null != key.Button)
                    {
                        key.Button.Handler.OnUp();
                         UIBase.NComponent.Static.Instance.Temp = key.Button;
                        NButton.Common.Up(-1, key.Button);
                        UIBase.NComponent.Static.Instance.Temp = null;
                    }
                    else
                    {
                        key.Handler.OnUp();
                    }
                }
                static void onProcess(NObject.Keyboard.Key key)
                {
                    // Long-down fires once per press, since LongDown stays true until the next
                    // downProcess. With a LongDownTick of 500 and a press at tick 10000, it fires
                    // on the first update after tick 10500.
                    if (false == key.LongDown)
                    {
                        int tick = System.Environment.TickCount;
                        if (key.PressTick + Logic.NConfig.Static.NLogic.Develop.LongDownTick < tick)
                        {
                            key.LongDown = true;
                            if (null != key.Button)
                            {
                                key.Button.LongDown = true;
                                key.Button.Handler.OnLongDown();
                            }
                            else
                            {
                                key.Handler.OnLongDown();
                            }
                        }
                    }

                    // Hover is sent on every update while the key is held, including the update on
                    // which long-down fires.
                    if (null != key.Button)
                    {
                        key.Button.Handler.OnHover();
                    }
                    else
                    {
                        key.Handler.OnHover();
                    }
                }

                public static void Update()
                {
                    if (IsLock == true)
                    {
                        return;
                    }
                    NGameObject.NObject.NStatic.Keyboard keyboard = NGameObject.NObject.NStatic.Static.Instance.Keyboard;

                    // Text is pushed before the scene check, so the push still happens while no
                    // scene is loaded.
                    NGameProcess.NStatic.Keyboard.PushText();

                    if (NObject.Static.Instance.Scene == null)
                    {
                        return;
                    }

                    foreach (NObject.Keyboard.Key key in NObject.Static.Instance.Scene.Window.Keyboard.KeyList)
                    {
                        // Each update feeds the stored state back into GetKeyState and overwrites
                        // it with the result.
                        key.State = key.GetKeyState(key.Code, key.State);

                        if (key.Duel == false)
                        {
                            switch (key.State)
                            {
                                case NObject.Keyboard.Key.EState.Down:
                                    downProcess(key);
                                    break;

                                case NObject.Keyboard.Key.EState.On:
                                    onProcess(key);
                                    break;

                                case NObject.Keyboard.Key.EState.Up:
                                    upProcess(key);
                                    break;
                            }
                        }
                        else
                        {
                            if (key.SubCode == KeyCode.None)
                            {
                                return;
                            }
                            key.SubState = key.GetKeyState(key.SubCode, key.SubState);

                            // The combination starts when the sub key goes down while the main key
                            // is already held. Pressing them in the other order does not fire
                            // down.
                            if (key.State == NObject.Keyboard.Key.EState.On && key.SubState == NObject.Keyboard.Key.EState.Down)
                            {
                                if (key.SubState == NObject.Keyboard.Key.EState.Down)
                                {
                                    downProcess(key);
                                }
                            }
                            else if (key.State == NObject.Keyboard.Key.EState.On && key.SubState == NObject.Keyboard.Key.EState.On)
                            {
                                onProcess(key);
                            }
                            else if (key.State == NObject.Keyboard.Key.EState.Up && key.SubState == NObject.Keyboard.Key.EState.Up)
                            {
                                upProcess(key);
                            }
                        }
                    }
                }
            }
        }
    }
}
