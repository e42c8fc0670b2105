/*
 * Switches the elite dungeon reward flow between five child panels: basic card select, basic
 * reward confirm, one-more select, one-more reward confirm and a one-more popup. Each Open method
 * hides the other panels, activates its target and then calls that panel's Open with the given
 * data, so only one panel is visible afterwards. The CardStart methods only forward to a selection
 * panel's animation.
 */
using NBase.NObject;
using NBase.NObject.NFlyweight;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;

using UnityEngine;
using System.Collections.Generic;


using UIBase.NComponent;
using UIBase.NComponent.NList;



using NProperty = Logic.NFeature.NProperty;


namespace NGameObject.NControl
{
    public class EliteDungeonReward : IControl
    {
		public NEliteDungeonReward.BasicSelect BasicSelect;
		public NEliteDungeonReward.BasicRewardConfirm BasicRewardConfirm;
		public NEliteDungeonReward.OneMoreSelect OneMoreSelect;
		public NEliteDungeonReward.OneMoreRewardconfirm OneMoreRewardConfirm;
		public NEliteDungeonReward.OneMorePopup OneMorePopup;




		public override void SetBackButton()
        {
        }

		public void Open(List<int> itemIndexList, ulong remainTick)
		{
            //이전에 선택한 게 있을 수 있기 때문
            Logic.Static.Entity.User.Property.World.reward.PairTree.Clear();



			BasicRewardConfirm.gameObject.SetActive(false);
			OneMoreSelect.gameObject.SetActive(false);
			OneMoreRewardConfirm.gameObject.SetActive(false);
			OneMorePopup.gameObject.SetActive(false);

			// The panel is activated before its Open is called, so Open runs on an active object.
			BasicSelect.gameObject.SetActive(true);
			BasicSelect.Open(itemIndexList, remainTick);
		}

		/// <summary>
		/// Starts the selected-card animation on BasicSelect without changing which panel is shown.
		/// </summary>
		public void BasicSelectedCardStart()
		{
			BasicSelect.SelectedAnimStartOpen();
		}

		public void BasicRewardConfirmOpen()
		{
			BasicSelect.gameObject.SetActive(false);
			OneMoreSelect.gameObject.SetActive(false);
			OneMoreRewardConfirm.gameObject.SetActive(false);
			OneMorePopup.gameObject.SetActive(false);

			BasicRewardConfirm.gameObject.SetActive(true);
			BasicRewardConfirm.Open();
		}

		public void OneMoreOpen(ulong remainTick)
		{ 
            //이전에 선택한 게 있을 수 있기 때문
            Logic.Static.Entity.User.Property.World.reward.PairTree.Clear();


			BasicSelect.gameObject.SetActive(false);
			BasicRewardConfirm.gameObject.SetActive(false);
			OneMoreRewardConfirm.gameObject.SetActive(false);
			OneMorePopup.gameObject.SetActive(false);

			OneMoreSelect.gameObject.SetActive(true);
			OneMoreSelect.Open(remainTick);
		}

		/// <summary>
		/// Forwards selectIndex to OneMoreSelect's animation; panel visibility is left as it is.
		/// </summary>
		public void OneMoreSelectedCardStart(uint selectIndex)
		{
			OneMoreSelect.SelectedAnimStartOpen(selectIndex);
		}

		/// <summary>
		/// selectIndex is passed through unchanged to OneMoreRewardConfirm.Open.
		/// </summary>
		public void OneMoreRewardConfirmOpen(uint selectIndex)
		{
			BasicSelect.gameObject.SetActive(false);
			OneMoreSelect.gameObject.SetActive(false);
			BasicRewardConfirm.gameObject.SetActive(false);
			OneMorePopup.gameObject.SetActive(false);


			OneMoreRewardConfirm.gameObject.SetActive(true);
			OneMoreRewardConfirm.Open(selectIndex);
		}

        

    } // class EliteDungeonReward

} // namespace NGameObject.NControl
