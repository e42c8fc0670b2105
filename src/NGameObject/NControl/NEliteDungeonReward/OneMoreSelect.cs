/*
 * Runs the extra-pick variant of the elite dungeon reward cards, a shorter state machine than the
 * basic one, polled every frame. Open starts the sound and countdown and puts every card into its
 * extra-pick entry. Once all cards report OneMoreCardEnterComplete, the description and countdown
 * appear and the machine idles. SelectedAnimStartOpen, given the chosen index by its caller,
 * rewrites the cards from world.reward.PairTree and restarts the chain: it lifts the chosen card,
 * reveals all cards, waits, then opens the extra-pick confirm view with that index.
 */
using NBase.NObject;
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NEliteDungeonReward
{
	public class OneMoreSelect : MonoBehaviour
	{
		/// <summary>
		/// There are no turn, wait or shuffle phases: cards go straight from entry to selection.
		/// </summary>
		public enum AnimState
		{
			None = 0,
			CardEnter = 1,
			SelectedAnimStart = 2,
			SelectedAnimEnd = 3,
			RewardFrontTurnCardComplete = 4,
			RewardFrontWaittingComplete = 5,
		}

		public GameObject DescriptionObject;
		public CUIText TextSelectTime;
		public List<RewardCard> CardList;

		private NBase.NObject.Sound sound;
		private float soundEndTick;
		public NBase.NObject.Sound Sound { get { return sound; } }

		private OneMoreSelect.AnimState animState;

		private ulong TurnCardDurationTick = 300;
		private ulong RewardShowDurationTick = 3000;
		private ulong SelectedCardMoveDurationTick = 1000;
		private float SelectedCardMoveYDistance = 104;

		private ulong SelectTick;
		private ulong SelectEndTick;

		/// <summary>
		/// Index of the picked card, set by SelectedAnimStartOpen and used for the lift, the extra
		/// effect and the confirm view; it is cast to int and must be below CardList.Count.
		/// </summary>
		private uint SelectIndex;

		public void Open(ulong remainTick)
		{
			// Whole units after integer division; for example, 9999 gives 9.
			float tick = (float)(remainTick / 1000);

			NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_CardRoof", true);
			sound = NBase.NObject.Sound.Create(gameObject, "EliteDungeonReward", 1000);
			sound.Play(asset, true);
			soundEndTick = Time.time + tick;

			// Countdown end on the Ticker clock; OnUpdateSelectTick turns the remaining gap into
			// the displayed count.
			this.SelectTick = remainTick;
			this.SelectEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + remainTick;

			this.DescriptionObject.SetActive(false);
			
			// Unlike the basic flow, no item data is loaded here; cards show items only after
			// SelectedAnimStartOpen.
			for (int i = 0; i < this.CardList.Count; i++)
			{
				this.CardList[i].OneMoreOpen();
			}


			animState = OneMoreSelect.AnimState.CardEnter;
		}

		public void SelectedAnimStartOpen(uint selectIndex)
		{
			this.SelectIndex = selectIndex;
			this.DescriptionObject.SetActive(false);

			for (int i = 0; i < this.CardList.Count; i++)
			{
				this.CardList[i].OffBoxCollider();
			}

			var world = Logic.Static.Entity.User.Property.World;
			int itemIndex = 0;
			// Card n gets the nth reward pair in enumeration order; pairs without a table row
			// still advance itemIndex, so positions stay aligned.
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

				// The grade sprite is hidden first and shown only for graded equipment, so no
				// stale grade remains.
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

			animState = OneMoreSelect.AnimState.SelectedAnimStart;
		}

		void LateUpdate()
		{
			this.OnCardEnterComplete();
			this.OnSelectedAnimStartComplete();
			this.OnSelectedAnimEndComplete();
			this.OnRewardFrontTurnCardComplete();
			this.OnRewardFrontWaittingComplete();
			this.OnUpdateSelectTick();
		}

		/// <summary>
		/// When every card has entered, showing DescriptionObject lets the countdown refresh;
		/// setting None leaves every phase handler idle until SelectedAnimStartOpen.
		/// </summary>
		private void OnCardEnterComplete()
		{
			if (OneMoreSelect.AnimState.CardEnter != animState)
				return;

			for (int i = 0; i < this.CardList.Count; i++)
			{
				if (RewardCard.State.OneMoreCardEnterComplete != this.CardList[i].EState)
					return;
			}

			DescriptionObject.SetActive(true);
			animState = OneMoreSelect.AnimState.None;
		}
		/// <summary>
		/// Runs in a single frame: it turns off input, lifts the chosen card and moves on to
		/// SelectedAnimEnd.
		/// </summary>
		private void OnSelectedAnimStartComplete()
		{
			if (OneMoreSelect.AnimState.SelectedAnimStart != animState)
				return;

			this.DescriptionObject.SetActive(false);

			for (int i = 0; i < this.CardList.Count; i++)
			{
				this.CardList[i].OffBoxCollider();
			}

			this.CardList[(int)this.SelectIndex].SelectEffect(this.SelectedCardMoveDurationTick, this.SelectedCardMoveYDistance);
			animState = OneMoreSelect.AnimState.SelectedAnimEnd;
		}

		/// <summary>
		/// Waits only for the chosen card to finish its lift, then reveals every card and adds the
		/// extra effect on the chosen one.
		/// </summary>
		private void OnSelectedAnimEndComplete()
		{
			if (OneMoreSelect.AnimState.SelectedAnimEnd != animState)
				return;

			if (RewardCard.State.SelectMoveComplete != this.CardList[(int)this.SelectIndex].EState)
				return;

			for (int i = 0; i < this.CardList.Count; i++)
			{
				this.CardList[i].RewardFrontTurnCard(this.TurnCardDurationTick);
			}

			this.CardList[(int)this.SelectIndex].RewardSelectEffect();
			animState = OneMoreSelect.AnimState.RewardFrontTurnCardComplete;
		}

		private void OnRewardFrontTurnCardComplete()
		{
			if (OneMoreSelect.AnimState.RewardFrontTurnCardComplete != animState)
				return;

			for (int i = 0; i < this.CardList.Count; i++)
			{
				if (RewardCard.State.RewardFrontMoveRoundComplete != this.CardList[i].EState)
					return;
			}

			for (int i = 0; i < this.CardList.Count; i++)
			{
				this.CardList[i].RewardFrontWaitting(this.RewardShowDurationTick);
			}

			animState = OneMoreSelect.AnimState.RewardFrontWaittingComplete;
		}

		/// <summary>
		/// Once every card's wait is done, opens the extra-pick confirm view for SelectIndex.
		/// </summary>
		private void OnRewardFrontWaittingComplete()
		{
			if (OneMoreSelect.AnimState.RewardFrontWaittingComplete != animState)
				return;

			for (int i = 0; i < this.CardList.Count; i++)
			{
				if (RewardCard.State.RewardFrontWaittingComplete != this.CardList[i].EState)
					return;
			}

			NObject.Static.Instance.Field.EliteDungeonReward.Control.OneMoreRewardConfirmOpen(this.SelectIndex);
		}

		/// <summary>
		/// The countdown works as in the basic flow: it refreshes only while DescriptionObject is
		/// active, shows (SelectEndTick - Ticker) / 1000 truncated, and stays at 0 once the end
		/// passes or the count truncates to 0.
		/// </summary>
		private void OnUpdateSelectTick()
		{
			if (false == DescriptionObject.activeInHierarchy)
				return;

			ulong tick = (ulong)Swift.Infra.Clock.Ticker.TickCount;

			if (0 >= SelectTick)
				return;

			if (tick > SelectEndTick)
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
