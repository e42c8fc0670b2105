/*
 * Handles release of the equip button. OnUp runs the equip checks in order: sealed equipment, job,
 * gender and level. Each failure shows a message and stops. Ring, Ring_Cash and Pendant parts go
 * to a slot-choice popup instead. Vehicle items need an enabled battler. Items that pass every
 * check are sent from the bag to the suit.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info
{
	public class BtnEquip_Equip : NBase.NObject.IHandler
	{
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnEquip_Equip(NGameObject.NControl.NItemPopup.NData.Info info)
		{
			this.info = info;
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			// Only items with Equip data can fail this check; the rest go on to the job check.
			if (info.ItemFeature.Equip != null && info.ItemFeature.Equip.IsSealed)
			{
				// 파괴된 장비는 장착할 수 없습니다.
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_DestroyedItem");
				return;
			}
			
			bool jobResult = info.ItemFeature.Base.Flyweight.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, info.ItemFeature.Base.Flyweight);
			if (jobResult == false)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_InValidClassCondition");
				return;
			}

			// Items without a gender reference skip the gender check.
			if (info.ItemFeature.Base.Flyweight.Equip.GenderRef != null)
			{
				bool genderResult = info.ItemFeature.Base.Flyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender);
				if (genderResult == false)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_InValidGenderCondition");
					return;
				}
			}

			Logic.NFeature.NProperty.NBattler.Option option = Logic.Static.Entity.User.Property.Battler.Option;
			int decreaseEquipLevel = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.DecreaseEquipLevel);
			// The option raises the allowed level. Example: item level 50, player level 45 and a
			// decrease of 5 gives 50 > 50, which is false, so the item may be equipped.
			if (info.ItemFeature.Base.Flyweight.Equip.Level > Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value + decreaseEquipLevel)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_InValidLevelCondition");
				return;
			}
			
			// 부품별로 2개의 슬롯에 들어갈 수 있는 경우.
			Logic.NTable.NFlyweight.NItem.Parts.Flyweight parts = info.ItemFeature.Base.Flyweight.Equip.Parts;
			string partsCode = parts.Code.Value;
			// These part codes open the slot-choice popup and return, so the vehicle check below
			// does not run for them.
			if (partsCode.Equals("Ring") || partsCode.Equals("Ring_Cash") || partsCode.Equals("Pendant"))
			{
				NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupMultiEquipSlotPopup, this.info);
				return;
			}
			
			if (!info.ItemFeature.Base.Flyweight.Vehicle.Null && !Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_CannotUseAutoMove");
				return;
			}
			
			// The second argument is 0 for every non-ring, non-pendant item.
			Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit.Send(info.ItemFeature.Base.ItemNo, 0);
		}
	}
}
