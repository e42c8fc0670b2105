/*
 * Plays the duty reward sequence for queued results, one at a time, as a state machine run from
 * Update. RewardEffectStart turns processing on. In state None the queue head is peeked: a failed
 * entry is dropped, scrolling the visible lists when rewarding all. A successful entry starts the
 * clear effect on its row, blocks input and plays two sounds. Update1 waits listChangeTime, then
 * applies the reward message and dequeues. Update2 waits for the effect animation to end, then
 * hides it and unblocks input. Processing stops once None finds the queue empty.
 */
using Swift.Infra;
using UIBase.NUtility;
using UIBase.NComponent;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ClientLogic;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using ClientLogic.Table.NFlyweight.NMessage;
using ClientLogic.Table.NFlyweight.NLanguage;
using NBase.NObject.NFlyweight;
using UIBase.NObject;

namespace NGameObject.NControl.NDuty
{
    public class Reward
        : MonoBehaviour
    {
        /// <summary>
        /// One queued result. Success decides whether the row plays the clear effect or is just
        /// removed.
        /// </summary>
        public class Data
        {
            public bool success;
            public DutyListItem dutyListItem;
        }

        /// <summary>
        /// None picks the next queue entry, Update1 waits and then applies the reward, and Update2
        /// waits for the effect to finish.
        /// </summary>
        private enum State
        {
            None,
            Begin,
            Update1,
            Update2,
        }

        //--------------------------------------------------------------------------
        // Component
        //--------------------------------------------------------------------------
        private float accumTime;

        public DutyListItem dutyItem;
        /// <summary>
        /// Entries are peeked in None and removed only after being handled, so the head stays the
        /// entry in progress through Update1.
        /// </summary>
        public Queue<Data> queue = new Queue<Data>();
        private Reward.State state;
        private bool start;
        /// <summary>
        /// Seconds Update1 waits. It is reset to 0.82 for a single reward or 0.42 for reward-all
        /// each time an effect starts.
        /// </summary>
        public float listChangeTime = 0.82f;

        private CUIPackedSprite effectSprite;

        private Asset clearSoundSoundAssetFlyweight;
        private Asset clearBaseSoundSoundAssetFlyweight;

        /// <summary>
        /// Only sets the flag. If the queue is empty when Update next reaches state None, the flag
        /// is cleared again.
        /// </summary>
        public void RewardEffectStart ()
        {
            this.start = true;
        }


        public void Update ()
        {
            Field field = NObject.Static.Instance.Field;
            Duty duty = field.Duty.Control;

            if (this.start == false)
            {
                return;
            }
            if (this.state == State.None)
            {
                // Processing stops only here, so entries queued while Update1 or Update2 runs are
                // still handled in the same run.
                if (1 > this.queue.Count)
                {
                    this.start = false;
                    return;
                }

                Data d = this.queue.Peek();
                if (false == d.success)
                {
                    if (duty.isRewardAll)
                    {
                        // Each active list adds its Interval to the running value before
                        // scrolling. With a base of 105 and Daily and Serial both active with
                        // interval 20, Daily moves 125 and Serial 145.
                        float interval = 105;
                        if (duty.DailyTask.gameObject.activeInHierarchy)
                        {
                            interval = interval + duty.DailyTask.UIList.Interval;
                            duty.DailyTask.UIList.ScrollView.MoveRelative(new Vector2(0.0f, interval));
                        }
                        if (duty.SerialTask.gameObject.activeInHierarchy)
                        {
                            interval = interval + duty.SerialTask.UIList.Interval;
                            duty.SerialTask.UIList.ScrollView.MoveRelative(new Vector2(0.0f, interval));
                        }
                        if (duty.EventDailyTask.gameObject.activeInHierarchy)
                        {
                            interval = interval + duty.EventDailyTask.UIList.Interval;
                            duty.EventDailyTask.UIList.ScrollView.MoveRelative(new Vector2(0.0f, interval));
                        }
                        if (duty.EventSerialTask.gameObject.activeInHierarchy)
                        {
                            interval = interval + duty.EventSerialTask.UIList.Interval;
                            duty.EventSerialTask.UIList.ScrollView.MoveRelative(new Vector2(0.0f, interval));
                        }
                    }

                    // The state stays None after a failed entry, so the next entry is taken on the
                    // next frame.
                    this.queue.Dequeue();
                }
                else
                {
                    this.dutyItem = d.dutyListItem;

                    // A single reward uses the DutyEffect sprite with the longer wait, and
                    // reward-all uses DutyEffectRewardAll with the shorter wait.
                    if (false == duty.isRewardAll)
                    {
                        this.effectSprite = duty.DutyEffect;
                        this.listChangeTime = 0.82f;
                        this.effectSprite.gameObject.SetActive(true);
                        this.effectSprite.Sprite.CurAnimIndex = 0;
                        this.effectSprite.Sprite.Animating = true;
                    }
                    else
                    {
                        this.effectSprite = duty.DutyEffectRewardAll;
                        this.listChangeTime = 0.42f;
                        this.effectSprite.gameObject.SetActive(true);
                        this.effectSprite.Sprite.CurAnimIndex = 0;
                        this.effectSprite.Sprite.Animating = true;
                    }

                    Transform parent = this.effectSprite.transform.parent;
                    // Parenting to the row and zeroing localPosition puts the effect at the row.
                    // Setting parent keeps world position in Unity, so the effect stays there
                    // after the old parent is restored.
                    this.effectSprite.transform.parent = this.dutyItem.transform;
                    this.effectSprite.gameObject.transform.localPosition = Vector3.zero;
                    this.effectSprite.transform.parent = parent;

                    Vector3 localPosition = this.effectSprite.transform.localPosition;
                    localPosition.x = 0;
                    // Lifts the effect by half the row's default height plus 15. For example,
                    // local y 200 with a 100-high row becomes 265.
                    localPosition.y = localPosition.y + (this.dutyItem.DefaultSize.y / 2) + 15;

                    this.effectSprite.transform.localPosition = localPosition;

                    GameObject target = null;
                    // Picks the list of the current duty type; the assert reports a type outside
                    // these four.
                    if (field.Duty.Control.Type == Duty.EType.Daily)
                    {
                        target = duty.DailyTask.UIList.gameObject;
                    }
                    else if (field.Duty.Control.Type == Duty.EType.Serial)
                    {
                        target = duty.SerialTask.UIList.gameObject;
                    }
                    else if (field.Duty.Control.Type == Duty.EType.EventDaily)
                    {
                        target = duty.EventDailyTask.UIList.gameObject;
                    }
                    else if (field.Duty.Control.Type == Duty.EType.EventSerial)
                    {
                        target = duty.EventSerialTask.UIList.gameObject;
                    }

                    Swift.Infra.Trace.Assert(target != null);

                    UIPanel panel = NGUITools.FindInParents<UIPanel>(target);
                    // Three of the list panel's world corners are passed to Clipper.Initialize
                    // together with the effect sprite.
                    Vector3[] check = panel.worldCorners;
                    {
                        Vector3 tl = check[1];
                        Vector3 br = check[2];
                        Vector3 cr = check[0];

                        EzPackedSprite spinRewardPresenter = this.effectSprite.Sprite;
                        // Clipper and observer components are added on the first successful entry
                        // and reused for later entries on the same effect object.
                        Clipper clipper = spinRewardPresenter.gameObject.GetComponent<Clipper>();
                        if (clipper == null)
                        {
                            clipper = spinRewardPresenter.gameObject.AddComponent<Clipper>();
                        }
                        clipper.Initialize(spinRewardPresenter, tl, br, cr);
                    }

                    // The observer is added once and then retargeted for each entry to the row's
                    // sortTitle widget with offset 1.
                    RenderQueueObserver obs = this.effectSprite.Sprite.gameObject.GetComponent<RenderQueueObserver>();
                    if (obs == null)
                    {
                        obs = this.effectSprite.Sprite.gameObject.AddComponent<RenderQueueObserver>();
                    }
                    obs.target = this.dutyItem.sortTitle.GetComponent<UIWidget>();
                    obs.offset = 1;
                    // Input stays blocked until Update2 sees the animation end.
                    duty.InputBlockForward.SetActive(true);

                    this.accumTime = 0;

                    // Each sound asset is inserted into the asset container on first use and
                    // cached in its field. Playing is skipped if Insert returns null.
                    if (this.clearSoundSoundAssetFlyweight == null)
                    {
                        this.clearSoundSoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_Clear");
                    }
                    if (this.clearSoundSoundAssetFlyweight != null)
                    {
                        NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(this.clearSoundSoundAssetFlyweight, "Sound/UI/Elite_Clear", 1000);
                    }

                    if (this.clearBaseSoundSoundAssetFlyweight == null)
                    {
                        this.clearBaseSoundSoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_ClearBase");
                    }
                    if (this.clearBaseSoundSoundAssetFlyweight != null)
                    {
                        NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(this.clearBaseSoundSoundAssetFlyweight, "Sound/UI/Elite_ClearBase", 1000);
                    }
                    // The Update1 branch below runs in this same frame, so the wait starts
                    // counting at once.
                    this.state = State.Update1;
                }
            }
            if (this.state == State.Update1)
            {
                // The timer grows by the frame time until it reaches listChangeTime. At 60 fps,
                // 0.82 s takes about 50 frames.
                if (this.accumTime < this.listChangeTime)
                {
                    this.accumTime = this.accumTime + Time.deltaTime;
                    return;
                }
                this.accumTime = 0;

                this.dutyItem.frameCover.gameObject.SetActive(true);
                this.accumTime = 0;
                duty.RewardAnimationDutyItem = null;
                duty.receivingReward = false;

                // Moves the rewarded row to the end of its list.
                NGameProcess.NField.NFunction.Duty.ChangeToLast(this.dutyItem);

                if (this.dutyItem.RewardFlyweight != null)
                {
                    ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight msg = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(this.dutyItem.RewardFlyweight.Message.Value);
                    // Both the system-message entry and the language entry are looked up by the
                    // same message code. The language text is formatted, and the system message
                    // supplies the message type.
                    ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight d = Language.Static.Instance.Container.SearchCode(this.dutyItem.RewardFlyweight.Message.Value);

                    int count = 0;
                    // Only the first nonzero amount is used, in the order experience, money, cash,
                    // then the first item's count. For example, 0 experience and 500 money formats
                    // 500 into the message.
                    if (this.dutyItem.RewardFlyweight.Reward.Experience.Value != 0)
                    {
                        count = this.dutyItem.RewardFlyweight.Reward.Experience.Value;
                    }
                    else if (this.dutyItem.RewardFlyweight.Reward.Money.Value != 0)
                    {
                        count = this.dutyItem.RewardFlyweight.Reward.Money.Value;
                    }
                    else if (this.dutyItem.RewardFlyweight.Reward.Cash.Value != 0)
                    {
                        count = this.dutyItem.RewardFlyweight.Reward.Cash.Value;
                    }
                    else if (this.dutyItem.RewardFlyweight.Reward.ItemElements.Count != 0)
                    {
                        Logic.NTable.NSubFlyweight.Reward.Flyweight.ItemInfo itemInfo = this.dutyItem.RewardFlyweight.Reward.ItemElements.First();
                        count = itemInfo.Count.Value;
                    }

                    if(d != null)
                    {
                        string msgMessage = string.Format(d.Msg.Value, count);
                        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msgMessage, msg.MessageType.Flyweight);
                    }
                }

                // An event daily entry gets this extra notice after every successful reward.
                if(duty.Type == Duty.EType.EventDaily)
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("EventDuty_RewardFail_MissionComplete_O_Association_O");
                }

                this.dutyItem = null;
                this.queue.Dequeue();
                // The list is rebuilt only after the last queued entry has been applied.
                if (this.queue.Count == 0)
                {
                    NGameProcess.NField.NFunction.Duty.UpdateList();
                }

                this.state = State.Update2;
            }

            if(this.state == State.Update2)
            {
                // Update2 returns each frame until the sprite animation stops, then leaves state
                // None for the next entry.
                if (this.effectSprite.Sprite.IsAnimating())
                {
                    return;
                }

                this.effectSprite.gameObject.SetActive(false);
                duty.InputBlockForward.SetActive(false);
                this.state = State.None;
            }
        }
    }
}
