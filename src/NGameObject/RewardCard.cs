/*
 * Per-card version of the daily-dungeon reward reveal. AnimUpdate moves one card through Result,
 * DownMove, RotateBack, RotateFront and Finish, running one stage per call and returning the state
 * so a caller can tell when the card is done. The card drops from StartY to EndY and turns to 90
 * degrees. It then swaps to its front sprite with a layout chosen by Reward.Type, turns back to 0
 * and plays an effect. The caller supplies the server time and the elapsed milliseconds on each
 * call.
 */
namespace NGameObject
{
    using System;
    using UnityEngine;
    using UIBase;
    using NControl;

    namespace NControl.NThemaDungeon
    {
        namespace NDailyDungeon
        {

            public class RewardCard : MonoBehaviour
            {

                /// <summary>
                /// Reward must be non-null by the time the RotateBack turn completes, because that
                /// step reads Reward.Type.
                /// </summary>
                public TReward Reward;
                bool EnableRewardAnim;
                DateTime RewardAnimStartTime;
                RewardCard.State animState = State.Result;
                private DateTime animUpdateTime = DateTime.MinValue;

                public DateTime EndResultShowTime = DateTime.MinValue;

                public GameObject CardObject;
                public UIBase.NComponent.CUISprite CardSprite;

                public UIBase.NComponent.CUIItemIcon IconSprite;
                public UIBase.NComponent.CUISprite GradeSprite;
                public UIBase.NComponent.CUIText ItemName;

                public GameObject GoldLeafIcon;
                public GameObject MesoIcon;
                public GameObject CashIcon;
                public UIBase.NComponent.CUIText TextCount;

                public GameObject EffectObject;
                public UIBase.NComponent.CUIPackedSprite EffectSprite;

                public string FrontCardIconName = "ed-card01";

                public float StartY = 508;
                public float EndY = -37;

                public float DownTick = 850;
                public float RotateTick = 450;

                /// <summary>
                /// Type selects which icons and texts RotateBack shows on the card's face.
                /// </summary>
                public class TReward
                {
                    public Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType Type { get; set; }
                    public int Value { get; set; }
                    public int ItemIndex { get; set; }
                    public int PeriodIndex { get; set; }
                }

                /// <summary>
                /// Only one stage runs per call, so each state change takes effect on the next
                /// call. For example, Result becomes DownMove on one call, and the card is first
                /// positioned on the following call. Finish, or any other state, just returns the
                /// state.
                /// </summary>
                public RewardCard.State AnimUpdate(DateTime localTime, int tick)
                {
                    if (animState == State.Result)
                    {
                        ShowResult(localTime);
                        return animState;
                    }

                    if (animState == State.DownMove)
                    {
                        DownPosition(localTime, tick);
                        return animState;
                    }

                    if (animState == State.RotateBack)
                    {
                        RotateBack(localTime, tick);
                        return animState;
                    }

                    if (animState == State.RotateFront)
                    {
                        RotateFront(localTime, tick);
                        return animState;
                    }

                    return animState;
                }

                /// <summary>
                /// Moves straight to DownMove without consulting localTime.
                /// </summary>
                private void ShowResult(DateTime localTime)
                {
                    animState = State.DownMove;
                }

                /// <summary>
                /// The first call activates CardObject and places it at StartY; movement starts on
                /// the next call.
                /// </summary>
                private void DownPosition(DateTime localTime, int tick)
                {
                    if (CardObject.activeInHierarchy == false)
                    {
                        CardObject.SetActive(true);
                        
                        Vector3 vec = CardObject.transform.localPosition;
                        vec.y = StartY;
                        CardObject.transform.localPosition = vec;

                        return;
                    }

                    Vector3 nextVec = CardObject.transform.localPosition;
                    // This is checked before moving, so the card first steps past EndY and is
                    // clamped on the following call, which also switches to RotateBack.
                    if (nextVec.y < EndY)
                    {
                        animState = State.RotateBack;
                        
                        nextVec.y = EndY;
                        CardObject.transform.localPosition = nextVec;

                        return;
                    }

                    // (508 + 37) / 850 ≈ 0.641 units per ms; e.g. tick 20 moves the card about
                    // 12.8 units.
                    float degreePerTime = (StartY - EndY) / DownTick;
                    float tickMove = tick * degreePerTime;
                    
                    nextVec.y -= tickMove;
                    CardObject.transform.localPosition = nextVec;
                }

                private void RotateBack(DateTime localTime, int tick)
                {
                    // Turns by tick × 180 / RotateTick degrees (0.4 per ms with the defaults). The
                    // quaternion y of a yaw is sin(angle / 2), so the test against the 90-degree
                    // target's y (≈0.707) keeps turning while the next angle stays below 90. A
                    // call that would reach or pass 90 leaves the angle unchanged and switches to
                    // RotateFront.
                    float degreePerTime = 180 / RotateTick;
                    float tickRotate = tick * degreePerTime;

                    Quaternion vec = CardObject.transform.localRotation;
                    Quaternion plusRotate = Quaternion.Euler(0, vec.eulerAngles.y + tickRotate, 0);

                    Quaternion targetRotate = Quaternion.Euler(0, 90, 0);

                    if (plusRotate.y < targetRotate.y)
                    {
                        CardObject.transform.localRotation = Quaternion.Euler(0, vec.eulerAngles.y + tickRotate, 0);
                        return;
                    }

                    animState = State.RotateFront;

                    // The front sprite is set when the card is edge-on, then one branch applies
                    // the layout for the four listed types and returns. Any other type only gets
                    // the sprite swap but still moves on to RotateFront.
                    CardSprite.SetSprite(FrontCardIconName, true);

                    if (Reward.Type == Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.GoldLeaf)
                    {
                        IconSprite.gameObject.SetActive(false);
                        GradeSprite.gameObject.SetActive(false);
                        ItemName.gameObject.SetActive(false);
                        
                        GoldLeafIcon.SetActive(true);
                        MesoIcon.SetActive(false);
                        CashIcon.SetActive(false);

                        TextCount.Enable();
                        return;
                    }

                    if (Reward.Type == Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.Meso)
                    {
                        IconSprite.gameObject.SetActive(false);
                        GradeSprite.gameObject.SetActive(false);
                        ItemName.gameObject.SetActive(false);

                        GoldLeafIcon.SetActive(false);
                        MesoIcon.SetActive(true);
                        CashIcon.SetActive(false);

                        TextCount.Enable();
                        return;
                    }

                    if (Reward.Type == Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.Cash)
                    {
                        IconSprite.gameObject.SetActive(false);
                        GradeSprite.gameObject.SetActive(false);
                        ItemName.gameObject.SetActive(false);
                        
                        GoldLeafIcon.SetActive(false);
                        MesoIcon.SetActive(false);
                        CashIcon.SetActive(true);

                        TextCount.Enable();
                        return;
                    }

                    // Items show the icon, grade and name with the count text disabled; the
                    // currency types show their own icon with the count text enabled.
                    if (Reward.Type == Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.Item)
                    {
                        IconSprite.gameObject.SetActive(true);
                        GradeSprite.gameObject.SetActive(true);
                        ItemName.gameObject.SetActive(true);

                        GoldLeafIcon.SetActive(false);
                        MesoIcon.SetActive(false);
                        CashIcon.SetActive(false);

                        TextCount.Disable();
                        return;
                    }
                }

                private void RotateFront(DateTime localTime, int tick)
                {
                    float degreePerTime = 180 / RotateTick;
                    float tickRotate = tick * degreePerTime;

                    Quaternion vec = CardObject.transform.localRotation;
                    Quaternion minusRotate = Quaternion.Euler(0, vec.eulerAngles.y - tickRotate, 0);

                    Quaternion targetRotate = Quaternion.Euler(0, 0, 0);

                    // A yaw below 0 has a negative quaternion y. For example, from 3 degrees with
                    // a 6.4-degree step, the next angle -3.4 fails this test, so the card stays at
                    // 3 degrees, the effect starts and the state becomes Finish.
                    if (minusRotate.y >= targetRotate.y)
                    {
                        CardObject.transform.localRotation = Quaternion.Euler(0, vec.eulerAngles.y - tickRotate, 0);
                        return;
                    }

                    minusRotate = Quaternion.identity;
                    EffectObject.SetActive(true);
                    EffectSprite.PlayAnim("EliteDungeonReceivedReward", null);

                    animState = State.Finish;
                }

                public enum State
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
