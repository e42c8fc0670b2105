/*
 * Plays the mail reward-received effect for a queue of results, one entry at a time, driven by
 * Unity's per-frame Update. Callers enqueue Data items and call RewardEffectStart; Update then
 * walks a small state machine: None takes the next entry, Update1 waits a fixed delay before
 * reporting the mail as removed, and Update2 waits for the sprite animation to end. Failed entries
 * are counted and dropped without any effect, and in receive-all mode they also re-sort and scroll
 * the mail list. The running fail count is passed with each removal and reset only once the queue
 * runs dry.
 */
using UnityEngine;
using System.Collections.Generic;
using NBase.NObject.NFlyweight;
using UIBase.NUtility;

namespace NGameObject.NControl.NMail
{
    public class ReceiveEffectUpdater : MonoBehaviour
    {
        /// <summary>
        /// One queued result: whether receiving succeeded and which list row to attach the effect
        /// to.
        /// </summary>
        public class Data
        {
            public bool success;
            public MailItem mailItem;
        }

        private enum State
        {
            None = 0,
            Begin,
            Update1,
            Update2,
        }

        /// <summary>
        /// Filled by callers; an entry stays at the head until its effect reaches Update1's end, so
        /// the empty check in None does not stop a running effect.
        /// </summary>
        public System.Collections.Generic.Queue<Data> queue = new System.Collections.Generic.Queue<Data>();
        
        /// <summary>
        /// Only arms the loop; Update clears the flag again once the queue is empty.
        /// </summary>
        public void RewardEffectStart()
        {
            start = true;
        }

        float accumTime = 0.0f;
        /// <summary>
        /// Seconds Update1 waits before removing the mail; reset to 0.82 for a single receive or
        /// 0.42 for receive-all.
        /// </summary>
        float listChangeTime = 0.82f;
        MailItem mailItem;
        State state = State.None;
        private bool start;
        UIBase.NComponent.CUIPackedSprite effectSprite = null;
        /// <summary>
        /// Failed entries seen since the queue last emptied.
        /// </summary>
        private int failCount = 0;

        string receiveOneSound = "Sound/UI/Eff_Mail_Receive";
        string receiveAllSound = "Sound/UI/Eff_Mail_ReceiveAll";
        /// <summary>
        /// The state blocks are plain ifs, not else-ifs, so a state change falls through to the
        /// next block in the same frame.
        /// </summary>
        public void Update()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            var mailBox = field.MailBox.Control;
            if(this.start == false)
                return;
            if(state == State.None)
            {
                if(queue.Count == 0)
                {
                    this.start = false;
                    this.failCount = 0;
                    return;
                }
                    
                Data nextData = queue.Peek();
                // Failed entries are consumed one per frame and play no effect.
                if(nextData.success == false)
                {
                    failCount++;
                    if(mailBox.isRewardAll)
                    {
                        mailBox.MailList.ScrollView.DisableSpring();
                        mailBox.MailList.Sort();
                        
                        // In receive-all mode the list is re-sorted and scrolled to fill the gap.
                        // Example: 5 rows with Interval 2 give listSize 550; with a 400 view and
                        // 200 offset maxTerm is 600, so the list moves by 550 - 600 = -50. A list
                        // taller than maxTerm just moves one row height.
                        float itemHeight = 108f;
                        int listCount = mailBox.MailList.ListItem.Count;
                        
                        float listHeight = mailBox.MailList.ScrollView.panel.GetViewSize().y;
                        float listMove = mailBox.MailList.ScrollView.transform.localPosition.y;                            
                        
                        float maxTerm = listHeight + listMove;
                        float listSize = itemHeight * listCount + mailBox.MailList.Interval * listCount;
                        
                        if(listSize < maxTerm)
                        {                                
                            if(listHeight > listSize)           //위로 올라가는 경우만
                                mailBox.MailList.ScrollView.MoveRelative(new Vector2(0, -listMove));
                            else
                            {
                                float move = listSize - maxTerm;
                                mailBox.MailList.ScrollView.MoveRelative(new Vector2(0, move));
                            }
                        }
                        else
                            mailBox.MailList.ScrollView.MoveRelative(new Vector2(0, itemHeight));
                    }
                    this.queue.Dequeue();
                    return;
                }
                
                mailItem = nextData.mailItem;
                
                if(mailBox.isRewardAll == false)
                {
                    effectSprite = mailBox.ReceiveEffect;
                    listChangeTime = 0.82f;
                    effectSprite.gameObject.SetActive(true);
                    effectSprite.Sprite.CurAnimIndex = 0;
                    effectSprite.Sprite.Animating = true;

                    NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(receiveOneSound, true);
                    NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);
                }
                else
                {
                    effectSprite = mailBox.ReceiveAllEffect;
                    listChangeTime = 0.42f;
                    effectSprite.gameObject.SetActive(true);
                    effectSprite.Sprite.CurAnimIndex = 0;
                    effectSprite.Sprite.Animating = true;

                    NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(receiveAllSound, true);
                    NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);
                }
                
                // Briefly parenting the sprite to the row and zeroing its local position puts it
                // on the row; restoring the old parent keeps that world position under the
                // original parent.
                Transform parent = effectSprite.transform.parent;
                effectSprite.transform.parent = mailItem.transform;
                effectSprite.gameObject.transform.localPosition = Vector3.zero;
                effectSprite.transform.parent = parent;
                Vector3 pos = effectSprite.transform.localPosition;
                pos.x = 20;
                // Raises the effect half the row's default height plus 15 above the row's
                // position.
                pos.y += (mailItem.DefaultSize.y / 2.0f) + 15;
                effectSprite.transform.localPosition = pos;

                var go = mailBox.MailList.ScrollView.gameObject;
                Swift.Infra.Trace.Assert(go != null);
                var panel = NGUITools.FindInParents<UIPanel>(go);

                // The scroll panel's corners bound the clipping region of the effect sprite.
                Vector3[] points = panel.worldCorners; // LB, LT, RT, RB
                Vector3 ltWorldPoint = points[1];
                Vector3 rtWorldPoint = points[2];
                Vector3 rbWorldPoint = points[0];

                EzPackedSprite sprite = effectSprite.Sprite;
                var clipper = sprite.gameObject.AddComponent<Clipper>();
                clipper.Initialize(sprite, ltWorldPoint, rtWorldPoint, rbWorldPoint);

                {
                    RenderQueueObserver renderer = effectSprite.Sprite.gameObject.AddComponent<RenderQueueObserver>();
                    renderer.target = mailItem.TextMailType.Label.GetComponent<UIWidget>();
                    renderer.offset = 1;
                }
                    
                // Blocks input until Update2 sees the animation finish.
                mailBox.ReceiveAnimInputBlock.SetActive(true);
                
                accumTime = 0.0f;
                state = State.Update1;
            }
            // Waits listChangeTime seconds, counting from the frame the effect started.
            if(state == State.Update1)
            {
                if(accumTime < listChangeTime)
                {
                    accumTime += Time.deltaTime;
                    return;
                }
                accumTime = 0.0f;
                accumTime = 0.0f;
                mailBox.receivingReward = false;
                // Reports the removal with the fail count so far; only now is the entry dequeued.
                Logic.NEvent.Static.GameMail.OnRemoveMail(mailItem.MailNo, failCount);
                mailItem = null;
                queue.Dequeue();
                state = State.Update2;
            }
            if(state == State.Update2)
            {
                // Returns to None only after the animation stops, so the next entry starts on a
                // later frame.
                if(false == effectSprite.Sprite.IsAnimating())
                {
                    effectSprite.gameObject.SetActive(false);
                    mailBox.ReceiveAnimInputBlock.SetActive(false);
                    state = State.None;
                }
            }
        }
    }
}
