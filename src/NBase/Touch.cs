/*
 * Turns touches into press, hover and release events for UI buttons; in the Windows and macOS
 * editors it uses mouse button 0 instead. For each input, Update casts rays from the field's world
 * camera when a field exists and from the UI main camera. Process narrows the hits to the touch
 * boxes with the highest order and the nearest distance. Each remaining button's current state
 * handles the event, and quest icon buttons are used only when no other button is hit.
 * Pressed.ClearOutboundInput then deals with buttons the finger was holding but has left.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace NBase
{
    namespace NProcess
    {
        namespace NUpdater
        {
            static class Touch
            {
                /// <summary>
                /// Scratch collections for one Process call. They are cleared at its start, and
                /// buttonTree is handed to ClearOutboundInput at its end.
                /// </summary>
                static List<UIBase.TouchBox> touchBoxList = new List<UIBase.TouchBox>();
                static HashSet<UIBase.NComponent.CUIButton> buttonTree = new HashSet<UIBase.NComponent.CUIButton>();
                static HashSet<UIBase.NComponent.CUIButton> questIconTree = new HashSet<UIBase.NComponent.CUIButton>();

                static void Process(RaycastHit[] raycastHits, UIBase.NComponent.CUIButton.ETouch inputState, int touchIndex)
                {
                    touchBoxList.Clear();
                    buttonTree.Clear();
                    questIconTree.Clear();

                    UIBase.TouchBox.TouchOrder touchOrder = UIBase.TouchBox.TouchOrder.LOWEST;

                    for (int hitIndex = 0; hitIndex < raycastHits.Length; ++hitIndex)
                    {
                        RaycastHit raycastHit = raycastHits[hitIndex];
                        UIBase.TouchBox touchBox = NObject.ComponentGetter<UIBase.TouchBox>.Get(raycastHit.collider.gameObject);

                        if (null == touchBox)
                        {
                            continue;
                        }
                        // Finds the highest touch order among the hits; only boxes with that order
                        // are kept below.
                        if ((int)touchBox.Order > (int)touchOrder)
                        {
                            touchOrder = touchBox.Order;
                        }
                        touchBox.Distance = raycastHit.distance;
                        touchBoxList.Add(touchBox);
                    }
                    // Walks backwards so that RemoveAt does not shift boxes that are still to be
                    // checked.
                    for (int touchBoxListIndex = touchBoxList.Count - 1; touchBoxListIndex >= 0; --touchBoxListIndex)
                    {
                        UIBase.TouchBox touchBox = touchBoxList[touchBoxListIndex];

                        if (touchOrder != touchBox.Order)
                        {
                            touchBoxList.RemoveAt(touchBoxListIndex);
                        }
                    }

                    // The first remaining box seeds the nearest distance, even when it is a quest
                    // icon.
                    UIBase.TouchBox xmin = null;
                    if (touchBoxList.Count > 0)
                    {
                        xmin = touchBoxList[0];
                    }

                    foreach (UIBase.TouchBox touchBox in touchBoxList)
                    {
                        // Quest icons skip the distance test and are kept aside.
                        UIBase.NHud.QuestIcon questIcon = NObject.ComponentGetter<UIBase.NHud.QuestIcon>.Get(touchBox.gameObject);
                        if (null != questIcon)
                        {
                            UIBase.NComponent.CUIButton button = NObject.ComponentGetter<UIBase.NComponent.CUIButton>.Get(touchBox.gameObject);
                            if (null != button)
                            {
                                questIconTree.Add(button);
                            }
                            continue;
                        }

                        // Keeps every button at the smallest distance. With distances 5, 3, 3 and
                        // 4 in that order, the first box is added, the first 3 clears it, the
                        // second 3 joins, and the 4 is skipped.
                        if (xmin.Distance < touchBox.Distance)
                        {
                            continue;
                        }
                        if (xmin.Distance > touchBox.Distance)
                        {
                            xmin = touchBox;
                            buttonTree.Clear();
                        }

                        UIBase.NComponent.CUIButton cuiButton = NObject.ComponentGetter<UIBase.NComponent.CUIButton>.Get(touchBox.gameObject);

                        if (null == cuiButton)
                        {
                            continue;
                        }

                        // A swipe-region button whose first child UIWidget is not visible is
                        // ignored.
                        if (cuiButton.CheckSwipeRegion)
                        {
                            UIWidget widget = cuiButton.gameObject.GetComponentInChildren<UIWidget>();
                            if (null != widget && !widget.isVisible)
                            {
                                continue;
                            }
                        }

                        buttonTree.Add(cuiButton);
                    }

                    foreach (var it in buttonTree)
                    {
                        var scrollView = GetComponentFirsterParent<UIScrollView>(it.transform);

                        // While an enclosing scroll view is still moving, the touch is not passed
                        // to the button. A pressed button is put back to Init with its flash off
                        // and no handler callbacks.
                        if (scrollView != null && scrollView.currentMomentum != Vector3.zero)
                        {
                            if (it.Pressed)
                            {
                                it.ShowFlash(false);
                                it.State = NButton.Static.Instance.Init;
                            }
                            continue;
                        }

                        var state = it.State;
                        state.Detect(inputState, touchIndex, it);
                    }

                    // Quest icon buttons get the event only when no other button qualified. They
                    // are added to buttonTree so that ClearOutboundInput treats them as still
                    // under the finger.
                    if (buttonTree.Count == 0)
                    {
                        foreach (var it in questIconTree)
                        {
                            var state = it.State;
                            state.Detect(inputState, touchIndex, it);
                            buttonTree.Add(it);
                        }
                    }

                    // Runs after every button has had its event, so buttons this finger just
                    // pressed are already in its set and are kept.
                    NButton.Static.Instance.Pressed.ClearOutboundInput(inputState, touchIndex, buttonTree);
                }

                public static void Update()
                {
                    // The editor makes one mouse pass; on devices, each active touch is processed
                    // in turn.
                    int detectCount = 1;
                    if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
                    {
                        detectCount = Input.touchCount;
                    }

                    for (int detectIndex = 0; detectIndex < detectCount; ++detectIndex)
                    {
                        int touchIndex = 0;
                        UIBase.NComponent.CUIButton.ETouch inputState = UIBase.NComponent.CUIButton.ETouch.None;
                        Vector3 touchPosition;

                        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
                        {
                            UnityEngine.Touch touch = Input.GetTouch(detectIndex);

                            touchPosition = touch.position;
                            // The finger id, not the loop index, keys the Pressed registry, so a
                            // finger keeps its buttons when other touches start or end.
                            touchIndex = touch.fingerId;
                            if (touch.phase == TouchPhase.Began)
                            {
                                inputState = UIBase.NComponent.CUIButton.ETouch.Press;
                            }
                            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                            {
                                inputState = UIBase.NComponent.CUIButton.ETouch.Hover;
                            }
                            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                            {
                                inputState = UIBase.NComponent.CUIButton.ETouch.Release;
                            }
                        }
                        else
                        {
                            touchPosition = Input.mousePosition;

                            // Mouse button 0 is used with finger index 0. Held and just pressed
                            // gives Press, held otherwise gives Hover, and just released gives
                            // Release.
                            if (Input.GetMouseButton(touchIndex))
                            {
                                if (Input.GetMouseButtonDown(touchIndex))
                                {
                                    inputState = UIBase.NComponent.CUIButton.ETouch.Press;
                                }
                                else
                                {
                                    inputState = UIBase.NComponent.CUIButton.ETouch.Hover;
                                }
                            }
                            else if (Input.GetMouseButtonUp(touchIndex))
                            {
                                inputState = UIBase.NComponent.CUIButton.ETouch.Release;
                            }
                            // With no mouse activity the update ends here, and nothing is sent for
                            // this frame.
                            if (inputState == UIBase.NComponent.CUIButton.ETouch.None)
                            {
                                return;
                            }
                        }

                        if (NGameObject.NObject.Static.Instance.Field != null)
                        {
                            Ray hitRay = NGameObject.NObject.Static.Instance.Field.Camera.WorldCamera.ScreenPointToRay(touchPosition);
                            RaycastHit[] ddd = Physics.RaycastAll(hitRay);

                            Ray guiRay = UIBase.UIMain.Instance.CameraManager.MainCamera.ScreenPointToRay(touchPosition);
                            RaycastHit[] guiHits = Physics.RaycastAll(guiRay);

                            // World hits come first and UI hits follow in one array. Process ranks
                            // them by order and distance rather than by their position in the
                            // array.
                            RaycastHit[] hits = new RaycastHit[ddd.Length + guiHits.Length];
                            Array.Copy(ddd, hits, ddd.Length);
                            Array.Copy(guiHits, 0, hits, ddd.Length, guiHits.Length);

                            Process(hits, inputState, touchIndex);
                        }
                        else
                        {
                            Ray hitRay = UIBase.UIMain.Instance.CameraManager.MainCamera.ScreenPointToRay(touchPosition);
                            RaycastHit[] hits = Physics.RaycastAll(hitRay);
                            Process(hits, inputState, touchIndex);
                        }
                    }
                }

                /// <summary>
                /// Returns T from the transform itself or from its nearest ancestor that has one.
                /// Returns null when no transform up to the root has it.
                /// </summary>
                static T GetComponentFirsterParent<T>(Transform trans) where T : Component
                {
                    if (null == trans)
                    {
                        return null;
                    }

                    T retTarget = NObject.ComponentGetter<T>.Get(trans);
                    if (null != retTarget)
                    {
                        return retTarget;
                    }

                    Transform parentTrans = trans.parent;

                    while (null != parentTrans)
                    {
                        retTarget = NObject.ComponentGetter<T>.Get(parentTrans);
                        if (null != retTarget)
                        {
                            return retTarget;
                        }
                        parentTrans = parentTrans.parent;
                    }

                    return null;
                }
            }
        }
    }
}
