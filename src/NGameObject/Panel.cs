/*
 * Daily-dungeon result panel. Its LateUpdate runs a reward-card reveal once EnableRewardAnim is
 * set and the server clock reaches RewardAnimStartTime. A private State moves through Result,
 * DownMove, RotateBack, RotateFront and Finish. Each stage method returns at once unless the state
 * is its own, and the methods are called in that order every frame, so a stage change lets the
 * next stage act in the same frame. Cards drop from StartY to EndY, turn to 90 degrees, switch to
 * a front sprite with a reward-type layout, then turn back to 0 and play an effect. SortCard
 * spaces the rewarded cards horizontally around x 0.
 */
namespace NGameObject
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UIBase;
    using NControl;

    namespace NControl.NThemaDungeon
    {
        namespace NDailyDungeon
        {

            public class Panel : IControl
            {

                /// <summary>
                /// Nothing animates until this is true and the server time has reached
                /// RewardAnimStartTime.
                /// </summary>
                public bool EnableRewardAnim;
                public DateTime RewardAnimStartTime;
                /// <summary>
                /// Starts in Result; Finish is terminal because no stage method acts on it.
                /// </summary>
                Panel.State animState = State.Result;
                /// <summary>
                /// MinValue marks that no frame has been timed yet; the first animating frame only
                /// records the time.
                /// </summary>
                private DateTime animUpdateTime = DateTime.MinValue;

                /// <summary>
                /// The Result stage waits until the server time reaches this value; with the
                /// default MinValue it advances on the first animating frame.
                /// </summary>
                public DateTime EndResultShowTime = DateTime.MinValue;

                public int TimerEmergencyTime = 10;

                public GameObject RewardObject;
                public GameObject TitleObject;
                public UIBase.NComponent.CUIButton BtnReturn;
                public UIBase.NComponent.CUIText Timer;
                public UIBase.NComponent.CUIButton ExitButton;

                public GameObject ExitPopup;
                public UIBase.NComponent.CUIButton ExitPopupConfirmButton;
                public UIBase.NComponent.CUIButton ExitPopupCancelButton;

                /// <summary>
                /// Cards whose Reward is null are hidden by SortCard and skipped by every stage.
                /// </summary>
                public List<RewardCard> CardList;
                public string FrontCardIconName = "ed-card01";

                /// <summary>
                /// The drop distance is StartY - EndY = 545 units, covered in DownTick = 850 ms,
                /// which is about 0.641 units per ms.
                /// </summary>
                public float StartY = 508;
                public float EndY = -37;

                public float DownTick = 850;
                /// <summary>
                /// RotateTick is the time in ms for a 180-degree turn: 180 / 450 = 0.4 degrees per
                /// ms, so each 90-degree half takes about 225 ms.
                /// </summary>
                public float RotateTick = 450;

                /// <summary>
                /// With the defaults, adjacent card centers are CardWidth + CardIntervalX = 308
                /// units apart.
                /// </summary>
                public int CardIntervalX = 100;
                public int CardWidth = 208;

                public override void SetBackButton()
                {
                }

                public override void SetTutorial() { }

                /// <summary>
                /// Counts the rewarded cards and hides the rest, then sets x for indices 0 to
                /// count-1, so it assumes the rewarded cards come first in CardList. It moves each
                /// RewardCard's own transform, not its CardObject.
                /// </summary>
                public void SortCard()
                {
                    int count = 0;
                    foreach (var item in CardList)
                    {
                        if (item.Reward == null)
                        {
                            item.CardObject.SetActive(false);
                        }
                        else
                        {
                            count++;
                        }
                    }

                    // Odd count: the middle card sits at x 0 and the others at multiples of 308,
                    // e.g. count 3 gives -308, 0, 308.
                    bool isOdd = (count % 2 != 0) ? true : false;
                    if (isOdd == true)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            int pivot = (count - 1) / 2;
                            int centerGap = i - pivot;
                            int targetX = (CardIntervalX + CardWidth) * centerGap;

                            Vector3 vec = CardList[i].transform.localPosition;
                            vec.x = targetX;
                            CardList[i].transform.localPosition = vec;
                        }
                    }
                    else
                    {
                        // Even count: the two middle cards sit half a step either side of 0 (50 +
                        // 104 = 154), and each further card sits one 308 step beyond, e.g. count 4
                        // gives -462, -154, 154, 462.
                        for (int i = 0; i < count; i++)
                        {
                            float pivot = ((float)count - 1) / 2;
                            float centerGap = i - pivot;
                            float absGap = Mathf.Abs(centerGap);

                            // Trace for count 4, i 0: gap -1.5, positiveIndex 2, cardUnit 154,
                            // copyUnit 308, both negated, so targetX = -154 - 308 = -462.
                            int positiveIndex = Mathf.CeilToInt(absGap);
                            int cardUnit = CardIntervalX / 2 + CardWidth / 2;
                            int copyUnit = (positiveIndex - 1) * (CardIntervalX + CardWidth);

                            bool isMinus = (centerGap < 0) ? true : false;
                            if (isMinus == true)
                            {
                                cardUnit *= -1;
                                copyUnit *= -1;
                            }
                            int targetX = cardUnit + copyUnit;

                            Vector3 vec = CardList[i].transform.localPosition;
                            vec.x = targetX;
                            CardList[i].transform.localPosition = vec;
                        }
                    }

                }

                private void LateUpdate()
                {
                    // -------------Reward-------------
                    if (EnableRewardAnim == false)
                    {
                        return;
                    }
                    // The server clock converted by LocalTime() drives both the start gate and the
                    // per-frame step size.
                    DateTime localTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                    if (localTime < RewardAnimStartTime)
                    {
                        return;
                    }

                    // The first animating frame only stores the time, so the next frame has a
                    // start point to measure its delta from.
                    if (animUpdateTime == DateTime.MinValue)
                    {
                        animUpdateTime = localTime;
                        return;
                    }
                    TimeSpan deltaSpan = localTime - animUpdateTime;
                    // Milliseconds is the millisecond component of the span (0 to 999) and is used
                    // as the step size; a 16 ms frame turns cards 16 × 0.4 = 6.4 degrees.
                    int tick = deltaSpan.Milliseconds;
                    animUpdateTime = localTime;

                    // Order matters: a state set by one stage is seen by the next call in this
                    // same frame.
                    ShowResult(localTime);
                    DownPosition(localTime, tick);
                    RotateBack(localTime, tick);
                    RotateFront(localTime, tick);
                }

                /// <summary>
                /// Holds the Result state until EndResultShowTime has passed, then hands over to
                /// DownMove.
                /// </summary>
                private void ShowResult(DateTime localTime)
                {
                    if (animState != State.Result)
                    {
                        return;
                    }
                    if (EndResultShowTime > localTime)
                    {
                        return;
                    }
                    animState = State.DownMove;
                }

                private void DownPosition(DateTime localTime, int tick)
                {
                    if (animState != State.DownMove)
                    {
                        return;
                    }
                    // The first DownMove frame activates RewardObject and places every rewarded
                    // card at StartY, returning before anything moves.
                    if (RewardObject.activeInHierarchy == false)
                    {
                        RewardObject.SetActive(true);

                        foreach (RewardCard item in CardList)
                        {
                            if (item.Reward == null)
                            {
                                continue;
                            }

                            Vector3 vec = item.CardObject.transform.localPosition;
                            vec.y = StartY;
                            item.CardObject.transform.localPosition = vec;
                        }

                        return;
                    }

                    foreach (RewardCard item in CardList)
                    {
                        if (item.Reward == null)
                        {
                            continue;
                        }

                        Vector3 vec = item.CardObject.transform.localPosition;
                        
                        // The check comes before the move, so a card first steps past EndY and is
                        // clamped to EndY on the next frame, which also switches to RotateBack and
                        // shows the title. Every rewarded card starts at StartY and moves by the
                        // same amount, so they all reach this point in the same frame.
                        if (vec.y < EndY)
                        {
                            animState = State.RotateBack;
            
                            if (TitleObject.activeInHierarchy == false)
                            {
                                TitleObject.SetActive(true);
                            }
                            vec.y = EndY;
                            item.CardObject.transform.localPosition = vec;
                            continue;
                        }

                        // Example: tick 16 moves a card 16 × 545 / 850 ≈ 10.26 units down.
                        float degreePerTime = (StartY - EndY) / DownTick;
                        float tickMove = tick * degreePerTime;
            
                        vec.y -= tickMove;
                        item.CardObject.transform.localPosition = vec;
                    }
                }

                private void RotateBack(DateTime localTime, int tick)
                {
                    if (animState != State.RotateBack)
                    {
                        return;
                    }
                    

                    foreach (RewardCard item in CardList)
                    {
                        if (item.Reward == null)
                        {
                            continue;
                        }

                        // RotateTick is a float, so this is float division and gives 0.4 with the
                        // default.
                        float degreePerTime = 180 / RotateTick;
                        float tickRotate = tick * degreePerTime;

                        Quaternion vec = item.CardObject.transform.localRotation;
                        Quaternion plusRotate = Quaternion.Euler(0, vec.eulerAngles.y + tickRotate, 0);

                        Quaternion targetRotate = Quaternion.Euler(0, 90, 0);

                        // The quaternion y of a pure yaw is sin(angle / 2), so comparing it with
                        // the 90-degree target's y (about 0.707) tests whether the new angle is
                        // still below 90. Example: at 85 degrees plus 6.4, sin(45.7°) ≈ 0.716
                        // fails the test, so the card is left at 85 and flipped.
                        if (plusRotate.y < targetRotate.y)
                        {
                            item.CardObject.transform.localRotation = Quaternion.Euler(0, vec.eulerAngles.y + tickRotate, 0);
                            continue;
                        }

                        // Cards share the same angle and tick, so every rewarded card reaches this
                        // point in the same pass, and the loop carries on for the rest after the
                        // state changes.
                        animState = State.RotateFront;

                        item.CardSprite.SetSprite(FrontCardIconName, true);

                        // GoldLeaf, Meso and Cash hide the item icon, grade and name and show only
                        // their own currency icon; Item does the reverse. TextCount is enabled for
                        // all four types here.
                        if (item.Reward.Type == Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.GoldLeaf)
                        {
                            item.IconSprite.gameObject.SetActive(false);
                            item.GradeSprite.gameObject.SetActive(false);
                            item.ItemName.gameObject.SetActive(false);
                            
                            item.GoldLeafIcon.SetActive(true);
                            item.MesoIcon.SetActive(false);
                            item.CashIcon.SetActive(false);

                            item.TextCount.Enable();
                        }

                        if (item.Reward.Type == Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.Meso)
                        {
                            item.IconSprite.gameObject.SetActive(false);
                            item.GradeSprite.gameObject.SetActive(false);
                            item.ItemName.gameObject.SetActive(false);

                            item.GoldLeafIcon.SetActive(false);
                            item.MesoIcon.SetActive(true);
                            item.CashIcon.SetActive(false);

                            item.TextCount.Enable();
                        }

                        if (item.Reward.Type == Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.Cash)
                        {
                            item.IconSprite.gameObject.SetActive(false);
                            item.GradeSprite.gameObject.SetActive(false);
                            item.ItemName.gameObject.SetActive(false);
                            
                            item.GoldLeafIcon.SetActive(false);
                            item.MesoIcon.SetActive(false);
                            item.CashIcon.SetActive(true);

                            item.TextCount.Enable();
                        }

                        if (item.Reward.Type == Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.Item)
                        {
                            item.IconSprite.gameObject.SetActive(true);
                            item.GradeSprite.gameObject.SetActive(true);
                            item.ItemName.gameObject.SetActive(true);

                            item.GoldLeafIcon.SetActive(false);
                            item.MesoIcon.SetActive(false);
                            item.CashIcon.SetActive(false);

                            item.TextCount.Enable();
                        }
                    }
                }

                private void RotateFront(DateTime localTime, int tick)
                {
                    if (animState != State.RotateFront)
                    {
                        return;
                    }

                    foreach (RewardCard item in CardList)
                    {
                        if (item.Reward == null)
                        {
                            continue;
                        }

                        float degreePerTime = 180 / RotateTick;
                        float tickRotate = tick * degreePerTime;

                        Quaternion vec = item.CardObject.transform.localRotation;
                        Quaternion minusRotate = Quaternion.Euler(0, vec.eulerAngles.y - tickRotate, 0);

                        Quaternion targetRotate = Quaternion.Euler(0, 0, 0);

                        // A yaw below 0 has a negative quaternion y, so the card keeps turning
                        // while the next angle is 0 or more. Example: from 4 degrees with a
                        // 6.4-degree step, the next angle -2.4 fails the test, so the card stays
                        // at 4 degrees and the stage finishes.
                        if (minusRotate.y >= targetRotate.y)
                        {
                            item.CardObject.transform.localRotation = Quaternion.Euler(0, vec.eulerAngles.y - tickRotate, 0);
                            continue;
                        }

                        minusRotate = Quaternion.identity;
                        
                        // On finishing, the return button appears and each rewarded card's effect
                        // object is shown and plays its effect animation.
                        BtnReturn.gameObject.SetActive(true);

                        item.EffectObject.SetActive(true);
                        item.EffectSprite.PlayAnim("EliteDungeonReceivedReward", null);

                        // No stage method handles Finish, so later frames only refresh
                        // animUpdateTime.
                        animState = State.Finish;
                    }
                }

                // -------------Reward-------------

                private enum State
                {
                    Result,
                    DownMove,
                    RotateBack,
                    RotateFront,
                    Finish,
                }
            }
        }
    }
}
