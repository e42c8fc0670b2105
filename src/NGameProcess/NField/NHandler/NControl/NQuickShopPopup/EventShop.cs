/*
 * Opens the event coin shop linked to the current quick coin shop quest task. If there is no such
 * task, or its event has ended, it shows an expiry notice and turns the event slot off in the
 * popup. The NPC list of the task is the only source of the shop.
 */
using NGameProcess.NField.NFunction.NTransactionSet.NItemShop;
using NGameProcess.NField.NFunction.NUI;
using System;

namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
	public class EventShop : NBase.NObject.IHandler
	{
		public EventShop()
		{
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
			if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			DateTime dateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			// Expiry compares server time, converted to local time, with the event end time; a
			// time equal to the end still counts as open.
			if (field.Quest.QuickCoinshopTask == null || dateTime > field.Quest.QuickCoinshopTask.Event.EndTime)
			{
				SystemMessage.Notify("EventShop_Expired");
				// Hiding the time limit, disabling the button and clearing the level text leave
				// the slot looking unavailable, and the popup stays open.
				field.QuickShopPopup.Control.EventShopTimeLimitObject.gameObject.SetActive(false);
				field.QuickShopPopup.Control.EventShopSlot.Button.SetState(false, false);
				field.QuickShopPopup.Control.EventShopSlot.TextLevel.SetText(string.Empty, false);
				return;
			}
			// NPCs are checked in list order and the first NPC shop whose client-side shop type is
			// EventCoinShop opens. If none matches, nothing opens.
			foreach(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.DummyElement dummyElement in field.Quest.QuickCoinshopTask.EventShowNpc)
			{
				Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = dummyElement.Code;
				if (dummy.Type.Type.Equals("NPC") && !dummy.Npc.Shop.Null)
				{
					Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopList =
						dummy.Npc.Shop.Flyweight;
					// The client-side shop entry is reached through the pair field of the
					// logic-side entry.
					ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight clientShopList = (object)shopList.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
					if (clientShopList.ShopType.Value.Equals("EventCoinShop"))
					{
						EventCoinShop.NewOpen(shopList);
						NGameProcess.NField.NFunction.QuickShopPopup.Close();
						break;
					}
				}
			}
		}
	}
}
