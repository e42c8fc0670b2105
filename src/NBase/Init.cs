/*
 * Implements the idle state of a UI button, shared by every button through the NButton Static
 * singleton. A press, or a hover onto a button that allows hover presses, starts the press timing
 * and fires the down callbacks on whichever handlers the button has. It then moves the button into
 * the Pressed state under that finger. A release over an idle button does nothing.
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
                class Init : CUIButton.IState
                {
                    List<CUIButton> releaseList = new List<CUIButton>();

                    public Init()
                    {
                    }

                    /// <summary>
                    /// Stores the press time from Environment.TickCount and clears LongDown; the
                    /// Pressed state later compares this tick against the long-down threshold.
                    /// </summary>
                    void downProcess(CUIButton input)
                    {
                        int tick = System.Environment.TickCount;
                        input.PressTick = tick;
                        input.LongDown = false;
                        {
                            if (input.Handler != null)
                            {
                                input.Handler.OnDown();
                            }
                            if (input.EHandler != null)
                            {
                                input.EHandler.OnDown(input.EventGroup, input.EventString(), input.EventIndex);
                            }
                        }
                    }

                    public void Detect(CUIButton.ETouch touch, int fingerIndex, CUIButton input)
                    {
                        switch (touch)
                        {
                            case CUIButton.ETouch.Press:
                                if (input.Handler != null || input.EHandler != null)
                                {
                                    downProcess(input);
                                }
                                // The state change happens even when the button has no handler, so
                                // the button still flashes and is tracked for the finger.
                                Common.Down(fingerIndex, input);
                                break;

                            case CUIButton.ETouch.Hover:
                                // Lets a finger that is already down slide onto this button and
                                // press it.
                                if (input.AllowHoverPress)
                                {
                                    if (input.Handler != null || input.EHandler != null)
                                    {
                                        downProcess(input);
                                    }
                                    Common.Down(fingerIndex, input);
                                }
                                break;

                            case CUIButton.ETouch.Release:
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
