/*
 * Shows or hides a slot for the user's item-set vehicle, based on the suit's SetItemVehicle
 * flyweight. EnableSlot hides the slot when that flyweight is null. Otherwise it shows the slot,
 * turns the button on only while the current ride type is ItemSet_Vehicle, and draws the icon
 * named by the flyweight's pair. Each show or hide passes a matching chat macro Y position to
 * ChangeChatMacroPos: 124 when shown, 53 when hidden.
 */
using UIBase.NComponent;
using UnityEngine;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using static Logic.NFeature.NProperty.Suit;

namespace NGameObject.NControl.NMainInterface
{
	public class SetItemRideSlot : MonoBehaviour
	{
		public CUIItemIcon Icon;
		public CUIButton ActiveButton;

		private const int initChatMacroPosY = 53;
		private const int changeChatMacroPosY = 124;

		private void ChangeChatMacroPos(int posY)
		{
		}

		public void EnableSlot()
		{
			BinaryFlyweight flyWeight = Logic.Static.Entity.User.Property.Suit.SetItemVehicle;

			if(flyWeight == null)
			{
				ChangeChatMacroPos(initChatMacroPosY);

				gameObject.SetActive(false);
				return;
			}

			ChangeChatMacroPos(changeChatMacroPosY);

			gameObject.SetActive(true);

			ActiveButtonState(false);

			if(Logic.Static.Entity.User.Property.Suit.RideType == VehicleType.ItemSet_Vehicle)
			{
				ActiveButtonState(true);
			}

			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = flyWeight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			
			Icon.SetSpriteCustomSize(binaryFlyweight.IconName, 1.5f);
		}

		public void DisableSlot()
		{
			ChangeChatMacroPos(initChatMacroPosY);

			gameObject.SetActive(false);
		}

		public void ActiveButtonState(bool state)
		{
			ActiveButton.SetState(state);
		}

		public void SetButtonHandler(NBase.NObject.IHandler activeHandler)
		{
			ActiveButton.Handler = activeHandler;
		}
	}
}
