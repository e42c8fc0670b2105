/*
 * Implements the pressed state of UI buttons and keeps, for each finger index, the set of buttons
 * that finger is holding. Common.Down and Common.Up keep that registry in step with each button's
 * State. While held, a button gets hover callbacks and a single long-down callback; on release it
 * plays its sound, gets up callbacks and returns to Init. After each touch, ClearOutboundInput
 * handles the buttons the finger has slid off, based on the touch phase and each button's
 * AllowHoverPress. Callbacks go to both Handler and EHandler when they are set, with UIBase's Temp
 * pointing at the button.
 */
using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;

namespace NBase
{
    namespace NProcess
    {
        namespace NUpdater
        {
            namespace NButton
            {
                class Pressed : CUIButton.IState
                {
                    /// <summary>
                    /// Scratch list that is filled and emptied within each ClearOutboundInput call.
                    /// </summary>
                    List<CUIButton> releaseList = new List<CUIButton>();
                    /// <summary>
                    /// Maps a finger index to the buttons that finger holds. Touches use their
                    /// finger id, the editor mouse uses 0 and keyboard keys use -1. A set emptied
                    /// by removal stays in the dictionary.
                    /// </summary>
                    Dictionary<int, HashSet<CUIButton>> fingerTree = new Dictionary<int, HashSet<CUIButton>>();

                    public Pressed()
                    {
                    }

                    /// <summary>
                    /// A null or inactive button gets no up callback, but the callers still run
                    /// Common.Up, so the button still leaves the Pressed state.
                    /// </summary>
                    void upProcess(CUIButton input)
                    {
                        if (null == input || !input.gameObject.activeInHierarchy)
                        {
                            return;
                        }
                        if (input.Handler != null)
                        {
                            input.Handler.OnUp();
                        }
                        if (input.EHandler != null)
                        {
                            input.EHandler.OnUp(input.EventGroup, input.EventString(), input.EventIndex);
                        }
                    }

                    void onProcess(CUIButton input)
                    {
                        if (!input.gameObject.activeInHierarchy)
                        {
                            return;
                        }
                        // Long-down fires at most once per press, because LongDown is only cleared
                        // by the down step. With a LongDownTick of 500 and a PressTick of 2000, it
                        // fires on the first hover after tick 2500.
                        if (false == input.LongDown)
                        {
                            int tick = System.Environment.TickCount;
                            if (input.PressTick + Logic.NConfig.Static.NLogic.Develop.LongDownTick < tick)
                            {
                                input.LongDown = true;
                                if (input.Handler != null)
                                {
                                    input.Handler.OnLongDown();
                                }
                                if (input.EHandler != null)
                                {
                                    input.EHandler.OnLongDown(input.EventGroup, input.EventString(), input.EventIndex);
                                }
                            }
                        }
                        // Hover callbacks follow on every call, including the call that fired
                        // long-down.
                        if (input.Handler != null)
                        {
                            input.Handler.OnHover();
                        }
                        if (input.EHandler != null)
                        {
                            input.EHandler.OnHover(input.EventGroup, input.EventString(), input.EventIndex);
                        }
                    }

                    public void InsertInput(int fingerIndex, CUIButton input)
                    {
                        HashSet<CUIButton> inputTree;
                        bool ret = fingerTree.TryGetValue(fingerIndex, out inputTree);
                        if (false == ret)
                        {
                            inputTree = new HashSet<CUIButton>();
                            fingerTree.Add(fingerIndex, inputTree);
                        }

                        if (inputTree.Contains(input) == false)
                        {
                            inputTree.Add(input);
                        }
                    }

                    /// <summary>
                    /// Does nothing when the finger has no set. The button may still be held by
                    /// other fingers.
                    /// </summary>
                    public void RemoveInput(int fingerIndex, CUIButton input)
                    {
                        HashSet<CUIButton> inputTree;
                        if (fingerTree.TryGetValue(fingerIndex, out inputTree))
                        {
                            inputTree.Remove(input);
                        }
                    }

                    /// <summary>
                    /// Unlike the overload above, this one removes the button from every finger's
                    /// set.
                    /// </summary>
                    public void RemoveInput(CUIButton input)
                    {
                        foreach (var inputTree in fingerTree.Values)
                        {
                            if (inputTree.Contains(input))
                            {
                                inputTree.Remove(input);
                            }
                        }
                    }

                    /// <summary>
                    /// Asks each held button to InitState, then drops the whole registry, fingers
                    /// included.
                    /// </summary>
                    public void ClearInput()
                    {
                        foreach (var inputTree in fingerTree.Values)
                        {
                            foreach (var it in inputTree)
                            {
                                if (null != it)
                                    it.InitState();
                            }
                        }
                        fingerTree.Clear();
                    }

                    /// <summary>
                    /// Returns the registry's own set, not a copy, so changes made by the caller
                    /// alter the registry. Returns null for an unknown finger.
                    /// </summary>
                    public HashSet<CUIButton> SearchInputTree(int fingerIndex)
                    {
                        HashSet<CUIButton> inputTree;
                        bool ret = fingerTree.TryGetValue(fingerIndex, out inputTree);
                        if(false == ret)
                        {
                            return null;
                        }
                        return inputTree;
                    }

                    /// <summary>
                    /// inputTree holds the buttons now under the finger; this handles the buttons
                    /// the finger held before but is no longer over.
                    /// </summary>
                    public void ClearOutboundInput(CUIButton.ETouch touch, int fingerIndex, HashSet<CUIButton> inputTree)
                    {
                        HashSet<CUIButton> oldInputTree;
                        bool ret = fingerTree.TryGetValue(fingerIndex, out oldInputTree);
                        if (false == ret)
                        {
                            return;
                        }

                        // Candidates are copied to releaseList first because Common.Up removes
                        // them from oldInputTree, which cannot change while it is being
                        // enumerated.
                        foreach (var it in oldInputTree)
                        {
                            if (false == inputTree.Contains(it))
                            {
                                releaseList.Add(it);
                            }
                        }

                        foreach (var it in releaseList)
                        {
                            if (touch == CUIButton.ETouch.Hover)
                            {
                                if (it.AllowHoverPress)
                                {
                                    // Over empty space, a hover-pressable button stays pressed and
                                    // keeps getting hover and long-down. Once the finger reaches
                                    // another button, the old one gets its up callbacks and is
                                    // released.
                                    if (inputTree.Count == 0)
                                    {
                                        if (it.Handler != null || it.EHandler != null)
                                        {
                                            UIBase.NComponent.Static.Instance.Temp = it;
                                            onProcess(it);
                                        }
                                    }
                                    else
                                    {
                                        if (it.Handler != null || it.EHandler != null)
                                        {
                                            UIBase.NComponent.Static.Instance.Temp = it;
                                            upProcess(it);
                                            UIBase.NComponent.Static.Instance.Temp = null;
                                        }
                                        Common.Up(fingerIndex, it);
                                    }
                                }
                                else
                                {
                                    // A button that does not allow hover press is released as soon
                                    // as the finger leaves it, with no up callback.
                                    Common.Up(fingerIndex, it);
                                }
                            }
                            else if (touch == CUIButton.ETouch.Release && it.AllowHoverPress)
                            {
                                if (it.Handler != null || it.EHandler != null)
                                {
                                    UIBase.NComponent.Static.Instance.Temp = it;
                                    it.PlaySound();
                                    upProcess(it);
                                    UIBase.NComponent.Static.Instance.Temp = null;
                                }
                                Common.Up(fingerIndex, it);
                            }
                        }
                        releaseList.Clear();
                    }

                    public void Detect(CUIButton.ETouch phase, int fingerIndex, CUIButton input)
                    {
                        switch (phase)
                        {
                            // A press on a button that is already pressed changes nothing.
                            case CUIButton.ETouch.Press:
                                break;

                            case CUIButton.ETouch.Hover:
                                if (input.Handler != null || input.EHandler != null)
                                {
                                    CUIButton button = input;
                                    if (null != button)
                                    {
                                        UIBase.NComponent.Static.Instance.Temp = button;
                                    }
                                    onProcess(input);
                                }
                                break;

                            case CUIButton.ETouch.Release:
                                if (input.Handler != null || input.EHandler != null)
                                {
                                    CUIButton button = input;
                                    if (null != button)
                                    {
                                        UIBase.NComponent.Static.Instance.Temp = button;
                                    }

                                    // Sound and up callbacks run only when a handler exists, but
                                    // the button is returned to Init either way.
                                    input.PlaySound();
                                    upProcess(input);
                                    UIBase.NComponent.Static.Instance.Temp = null;
                                }
                                Common.Up(fingerIndex, input);
                                break;

                            default:
                                Swift.Infra.Trace.Fail("Wrong Phase");
                                break;
                        }
                    }
                }
            }
        }
    }
}
