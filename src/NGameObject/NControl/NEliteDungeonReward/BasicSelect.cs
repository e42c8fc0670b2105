/*
 * Drives the basic elite dungeon reward card pick as a state machine polled every frame. Open
 * loads item icons onto the cards and starts their entry, and each LateUpdate handler then waits
 * until every card reports the expected RewardCard state before starting the next phase. The
 * phases are front turn, a timed face-up wait, back turn and a shuffle animation whose finish
 * callback makes the cards clickable. SelectedAnimStartOpen, called afterwards, rewrites the cards
 * from world.reward.PairTree and resumes the chain, which lifts the card at world.selectIndex,
 * reveals all cards and finally opens the basic reward confirm view. A countdown label updates
 * only while the description object is shown.
 */
using NBase.NObject;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NEliteDungeonReward
{
    public class BasicSelect : MonoBehaviour
    {
        /// <summary>
        /// Phases of the pick sequence; animState holds one of these, and each phase handler acts
        /// only when it matches its own phase. Before Open sets CardEnter, animState is None, so
        /// every phase handler returns at once.
        /// </summary>
        public enum AnimState
        {
            None = 0,
            CardEnter = 1,
            CardFrontTurn = 2,
            CardFrontTurnWaitting = 3,
            CardBackTurn = 4,
            CardShuffle = 5,
            SelectedAnimStart = 6,
            SelectedAnimEnd = 7,
            RewardFrontTurnCardComplete = 8,
            RewardFrontWaittingComplete = 9,
        }

        public UIWidget AnimTargetRenderQ;
        public GameObject DescriptionObject;
        public CUIText TextSelectTime;
        public CUIPackedSprite CardShuffleAnim;

        public List<RewardCard> CardList;
        private BasicSelect.AnimState animState;

        /// <summary>
        /// Durations handed to RewardCard animation calls: 300 for each turn, 3000 for each face-up
        /// wait and 1000 for the selected card's lift, which moves it by 104 on Y.
        /// </summary>
        private ulong TurnCardDurationTick = 300;
        private ulong RewardShowDurationTick = 3000;
        private ulong SelectedCardMoveDurationTick = 1000;
        private float SelectedCardMoveYDistance = 104;

        /// <summary>
        /// SelectTick starts as the raw remaining time and is then rewritten by OnUpdateSelectTick
        /// as the whole count shown on the label; SelectEndTick is the Ticker time at which that
        /// count reaches zero.
        /// </summary>
        private ulong SelectTick;
        private ulong SelectEndTick;
        private List<int> ItemIndexList = new List<int>();

        /// <summary>
        /// Sound created in Open and exposed through Sound so other code can reach it; soundEndTick
        /// is Time.time plus the remaining time in whole units.
        /// </summary>
        private NBase.NObject.Sound sound;
        private float soundEndTick;
        public NBase.NObject.Sound Sound { get { return sound; } }

        public void Open(List<int> itemIndexList, ulong remainTick)
        {
            // Clears reward pairs left from an earlier pick; SelectedAnimStartOpen fills the cards
            // from this same PairTree, so only pairs added after this call appear.
            Logic.Static.Entity.User.Property.World.reward.PairTree.Clear();

            this.SelectTick = remainTick;
            // Absolute end of the countdown on the Ticker clock; for example, Ticker 5000 with
            // remainTick 10000 gives 15000.
            this.SelectEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + remainTick;

            this.DescriptionObject.SetActive(false);
            this.CardShuffleAnim.gameObject.SetActive(false);

            // Cards stay unclickable until the shuffle animation's finish callback turns their
            // colliders back on.
            for (int i = 0; i < CardList.Count; i++)
            {
                this.CardList[i].OffBoxCollider();
            }

            // The caller's list is kept by reference, not copied.
            this.ItemIndexList = itemIndexList;

            // Integer division happens before the cast, so 15500 becomes 15, not 15.5.
            float tick = (float)(remainTick / 1000);

            NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_CardRoof", true);
            sound = NBase.NObject.Sound.Create(gameObject, "EliteDungeonReward", 1000);
            sound.Play(asset, true);
            soundEndTick = Time.time + tick;

            // itemIndex advances even for item indexes with no table row, so the card at position
            // n always shows the nth entry of itemIndexList and a missing row leaves that card
            // unopened; the list must be no longer than CardList.
            int itemIndex = 0;
            foreach (int index in ItemIndexList)
            {
                var binary = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(index);
                if (null == binary)
                {
                    itemIndex++;
                    continue;
                }

                var pair = binary.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;


                string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.Language);

                // Only equipment with a grade gets a grade icon name; every other item passes an
                // empty string to RewardCard.Open.
                string itemGradeName = string.Empty;
                if(false == pair.Equip.Null)
                {
                    if (null != pair.Equip.Grade)
                    {
                        var flyweight = pair.Equip.Grade;
                        itemGradeName = flyweight.IconName.Value;
                    }
                }

                CardList[itemIndex].Open(pair.IconName, name, itemGradeName);
                itemIndex++;
            }

            animState = BasicSelect.AnimState.CardEnter;
        }

        /// <summary>
        /// Called once the pick is known: refills the cards from world.reward.PairTree in
        /// enumeration order, so card n shows the nth reward pair, then hands off to
        /// OnSelectedAnimStartComplete through animState.
        /// </summary>
        public void SelectedAnimStartOpen()
        {
            this.DescriptionObject.SetActive(false);
            this.CardShuffleAnim.gameObject.SetActive(false);

            for(int i = 0; i < this.CardList.Count; i++)
            {
                this.CardList[i].OffBoxCollider();
            }

            var world = Logic.Static.Entity.User.Property.World;
            int itemIndex = 0;
            foreach (var item in world.reward.PairTree)
            {
                var reward = item.Value;

                var binary = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(reward.itemIndex);
                if (null == binary)
                {
                    itemIndex++;
                    continue;
                }

                var pair = binary.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                this.CardList[itemIndex].SpriteItemIcon.SetSpriteCustomSize(pair.IconName, 2);

                string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.Language);
                this.CardList[itemIndex].TextItemName.SetText(name, false);

                // The grade sprite is hidden first and shown only for graded equipment, so a card
                // that earlier showed another item keeps no stale grade.
                this.CardList[itemIndex].SpriteItemGrade.gameObject.SetActive(false);

                if (false == pair.Equip.Null)
                {
                    if (null != pair.Equip.Grade)
                    {
                        this.CardList[itemIndex].SpriteItemGrade.gameObject.SetActive(true);
                        this.CardList[itemIndex].SpriteItemGrade.SetSprite(pair.Equip.Grade.IconName.Value, false);
                    }
                }

                itemIndex++;
            }

            animState = BasicSelect.AnimState.SelectedAnimStart;
        }

        /// <summary>
        /// Runs every phase handler each frame; each returns unless animState matches its phase,
        /// and a state set by an earlier handler is seen by later ones in the same frame.
        /// </summary>
        void LateUpdate()
        {
            this.OnCardEnterComplete();
            this.OnFrontTurnComplete();
            this.OnFrontTurnWaittingComplete();
            this.OnBackTurnComplete();
            this.OnSelectedAnimStartComplete();
            this.OnSelectedAnimEndComplete();
            this.OnRewardFrontTurnCardComplete();
            this.OnRewardFrontWaittingComplete();
            this.OnUpdateSelectTick();
        }

        /// <summary>
        /// Advances only when every card reports EnterComplete, so one lagging card holds the phase
        /// for another frame; with an empty CardList the check passes at once.
        /// </summary>
        private void OnCardEnterComplete()
        {
            if (BasicSelect.AnimState.CardEnter != animState)
                return;

            for (int i = 0; i < this.CardList.Count; i++ )
            {
                if (RewardCard.State.EnterComplete != this.CardList[i].EState)
                    return;
            }

            for (int i = 0; i < this.CardList.Count; i++)
            {
                this.CardList[i].FrontTurnCard(this.TurnCardDurationTick);
            }

            animState = BasicSelect.AnimState.CardFrontTurn;
        }

        private void OnFrontTurnComplete()
        {
            if (BasicSelect.AnimState.CardFrontTurn != animState)
                return;

            for (int i = 0; i < this.CardList.Count; i++)
            {
                if (RewardCard.State.FrontMoveRoundComplete != this.CardList[i].EState)
                    return;
            }

            for (int i = 0; i < this.CardList.Count; i++)
            {
                this.CardList[i].FrontWaitting(this.RewardShowDurationTick);
            }

            animState = BasicSelect.AnimState.CardFrontTurnWaitting;
        }

        /// <summary>
        /// The face-up wait is over, so every card turns back face down.
        /// </summary>
        private void OnFrontTurnWaittingComplete()
        {
            if (BasicSelect.AnimState.CardFrontTurnWaitting != animState)
                return;

            for (int i = 0; i < this.CardList.Count; i++)
            {
                if (RewardCard.State.FrontWaittingComplete != this.CardList[i].EState)
                    return;
            }

            for (int i = 0; i < this.CardList.Count; i++)
            {
                this.CardList[i].BackTurnCard(this.TurnCardDurationTick);
            }

            animState = BasicSelect.AnimState.CardBackTurn;
        }

        /// <summary>
        /// Once every card is face down again, hides the cards and plays the shuffle animation in
        /// their place; CallBack_ShuffleAnim brings them back when it finishes.
        /// </summary>
        private void OnBackTurnComplete()
        {
            if (BasicSelect.AnimState.CardBackTurn != animState)
                return;

            for (int i = 0; i < this.CardList.Count; i++)
            {
                if (RewardCard.State.BackMoveRoundComplete != this.CardList[i].EState)
                    return;
            }

            this.CardShuffleAnim.PlayAnim("EliteDungeonReward_Card_Shuffle", CallBack_ShuffleAnim);

            this.CardShuffleAnim.gameObject.SetActive(true);
            // Attaches a RenderQueueObserver to the shuffle sprite that watches AnimTargetRenderQ,
            // passing 1.
            UIBase.NUtility.RenderQueueObserver observer = this.CardShuffleAnim.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
            observer.Observe(AnimTargetRenderQ, 1);

            for (int i = 0; i < this.CardList.Count; i++)
            {
                this.CardList[i].gameObject.SetActive(false);
            }

            // No handler matches CardShuffle, so the frame loop idles here until
            // SelectedAnimStartOpen sets the next state.
            animState = BasicSelect.AnimState.CardShuffle;
        }

        /// <summary>
        /// Ignores every animation state except Finish. On Finish the cards reappear in select-wait
        /// mode with colliders on, and showing DescriptionObject lets OnUpdateSelectTick start
        /// refreshing the countdown.
        /// </summary>
        private void CallBack_ShuffleAnim(CUIPackedSprite.EAnimState state)
        {
            if (CUIPackedSprite.EAnimState.Finish != state)
                return;

            this.CardShuffleAnim.gameObject.SetActive(false);

            for (int i = 0; i < this.CardList.Count; i++)
            {
                this.CardList[i].gameObject.SetActive(true);
                this.CardList[i].SelectWaitStart();
                this.CardList[i].OnBoxCollider();
            }

            this.DescriptionObject.SetActive(true);
        }

        /// <summary>
        /// Turns off the description and the card colliders, then lifts the card at
        /// world.selectIndex; an index at or beyond CardList.Count skips the card animation and
        /// opens the confirm view directly.
        /// </summary>
        private void OnSelectedAnimStartComplete()
        {
            if (BasicSelect.AnimState.SelectedAnimStart != animState)
                return;

            this.DescriptionObject.SetActive(false);

            for (int i = 0; i < this.CardList.Count; i++)
            {
                this.CardList[i].OffBoxCollider();
            }

            var world = Logic.Static.Entity.User.Property.World;
            if (world.selectIndex >= this.CardList.Count)
            {
                NObject.Static.Instance.Field.EliteDungeonReward.Control.BasicRewardConfirmOpen();
                return;
            }

            this.CardList[world.selectIndex].SelectEffect(this.SelectedCardMoveDurationTick, this.SelectedCardMoveYDistance);
            animState = BasicSelect.AnimState.SelectedAnimEnd;
        }

        /// <summary>
        /// Waits only for the selected card to reach SelectMoveComplete, then turns every card face
        /// up and plays the extra effect on the chosen one.
        /// </summary>
        private void OnSelectedAnimEndComplete()
        {
            if (BasicSelect.AnimState.SelectedAnimEnd != animState)
                return;

            var world = Logic.Static.Entity.User.Property.World;
            if (RewardCard.State.SelectMoveComplete != this.CardList[world.selectIndex].EState)
                return;

            for (int i = 0; i < this.CardList.Count; i++)
            {
                this.CardList[i].RewardFrontTurnCard(this.TurnCardDurationTick);
            }

            this.CardList[world.selectIndex].RewardSelectEffect();
            animState = BasicSelect.AnimState.RewardFrontTurnCardComplete;
        }

        /// <summary>
        /// Every revealed card gets a RewardShowDurationTick wait before the confirm view opens.
        /// </summary>
        private void OnRewardFrontTurnCardComplete()
        {
            if (BasicSelect.AnimState.RewardFrontTurnCardComplete != animState)
                return;

            for(int i = 0; i < this.CardList.Count; i++)
            {
                if (RewardCard.State.RewardFrontMoveRoundComplete != this.CardList[i].EState)
                    return;
            }

            for (int i = 0; i < this.CardList.Count; i++)
            {
                this.CardList[i].RewardFrontWaitting(this.RewardShowDurationTick);
            }

            animState = BasicSelect.AnimState.RewardFrontWaittingComplete;
        }

        /// <summary>
        /// Final phase: once every card finishes its face-up wait, the basic reward confirm view
        /// opens.
        /// </summary>
        private void OnRewardFrontWaittingComplete()
        {
            if (BasicSelect.AnimState.RewardFrontWaittingComplete != animState)
                return;

            for (int i = 0; i < this.CardList.Count; i++)
            {
                if (RewardCard.State.RewardFrontWaittingComplete != this.CardList[i].EState)
                    return;
            }

            NObject.Static.Instance.Field.EliteDungeonReward.Control.BasicRewardConfirmOpen();
        }

        /// <summary>
        /// Refreshes the countdown label only while DescriptionObject is active in the hierarchy.
        /// For example, SelectEndTick 15000 with Ticker 7500 gives (15000 - 7500) / 1000 = 7; once
        /// Ticker passes 15000 the label shows 0.
        /// </summary>
        private void OnUpdateSelectTick()
        {
            if (false == DescriptionObject.activeInHierarchy)
                return;

            ulong tick = (ulong)Swift.Infra.Clock.Ticker.TickCount;

            // SelectTick is unsigned, so this stops updates only at zero; a count that truncates
            // to 0 in the last 1000 ticks also ends the updates, leaving 0 on the label.
            if (0 >= SelectTick)
                return;

            if(tick > SelectEndTick)
            {
                SelectTick = 0;
                this.TextSelectTime.SetText(SelectTick.ToString(), false);
                return;
            }

            SelectTick = (SelectEndTick - tick) / 1000;
            this.TextSelectTime.SetText(SelectTick.ToString(), false);
        }
    }
}
