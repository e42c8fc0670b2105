/*
 * Handles the revive notify popup and, in a second namespace, the plain revive popup. Cancel only
 * unloads the notify popup. Confirm requests the crystal shop tab data and opens the store, asks
 * the Tapjoy listener for three crystal shop placements, then unloads the popup. The revive
 * popup's check toggle follows the revive-limit rule, and its revive button sends a return revive
 * request carrying the check state.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NReviveNotifyPopup
{
	public class Cancel : NBase.NObject.IHandler
	{
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The null check makes a repeated press do nothing once the popup is gone.
			if (field.ReviveNotifyPopup != null)
			{
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ReviveNotifyPopup>.Unload(field.ReviveNotifyPopup);
				field.ReviveNotifyPopup = null;
			}
		}
	}

	public class Confirm : NBase.NObject.IHandler
	{
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void OnUp()
		{
			
			int tabType = 8;
			int buyType = 1;
			// The tab request carries the version of the locally held tab container, and the store
			// opens with the tab and buy type values set above.
			Logic.NPerform.NGame.NOperate.QA_ReadCristalShopTab.Send(Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.Version);
			Logic.NPerform.NGame.NStore.QA_StoreOpen.Send(1, tabType, buyType);
			
			
			global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.CristalShop);
		 	global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.CristalShop2);
			global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.CristalShop3);
			
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.ReviveNotifyPopup != null)
			{
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ReviveNotifyPopup>.Unload(field.ReviveNotifyPopup);
				field.ReviveNotifyPopup = null;
			}
		}
	}
}

namespace NGameProcess.NField.NHandler.NControl.NRevivePopup
{
	public class BuffFreezerCheck : NBase.NObject.IHandler
	{	
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void 	OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The rule matches the revive-limit popup: turning the icon on needs a buff freezer in
			// the bag, while turning it off does not.
			bool checkState = field.RevivePopup.Control.CheckIconObject.activeInHierarchy;
			
			if( checkState == false )
			{
				int stackCount = 0;
				Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BuffFreezerBinaryFlyweight;
				Logic.NFeature.NProperty.Bag.Sort exist = null;
				if( binaryFlyweight != null && Logic.Static.Entity.User.Bag.SortTree.TryGetValue(binaryFlyweight, out exist) == true )
				{
					stackCount = exist.StackCount;								
				}
				
				if( stackCount == 0 )
				{
					ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight messageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Revive_Not_Enough_BuffFreezer");
					string errorMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Revive_Not_Enough_BuffFreezer");
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(errorMessage, messageFlyweight.MessageType.Flyweight);
					return;
				}
			}
			
			field.RevivePopup.Control.CheckIconObject.SetActive(!checkState);
		}
	}
	public class Revive : NBase.NObject.IHandler
	{	
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void 	OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// The check icon's state is sent as the return flag. Unlike giving up, this handler
			// does not unload the popup itself.
			var isReturn = field.RevivePopup.Control.CheckIconObject.activeInHierarchy;
			NGameObject.NObject.NField.Agent agent = NGameObject.NObject.Static.Instance.Field.PC;
			// The position is the walker's terrain index and its absolute x truncated to an int.
			Logic.NPerform.NGame.NWorld.CQ_ReviveReturn.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x , agent.ActionNew.BaseDirection, isReturn);
		}
	}
}
