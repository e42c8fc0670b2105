/*
 * Handles taps on the crystal shop popup's main tabs, sub tabs and close button, acting only in
 * OnUp. The tab handlers read the tapped index from UIBase.NComponent.Static.Instance.Temp.Key.
 * They store it on the popup's Display state, switch the matching tab widgets and then call
 * DisplayReflash last. Close shuts the popup and unloads it through Loader.Unload. It then clears
 * Field.CristalShop and may re-enable the menu.
 */
using NBase;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using NGameObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NStatic;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NResource;
using Logic.NTable.NDynamic;

namespace NGameProcess.NField.NHandler.NControl
{
	namespace NCristalShop
	{
		/// <summary>
		/// Sub-tab handler bound to one main tab; the sub-tab index itself is not fixed at
		/// construction but arrives at tap time through Temp.Key.
		/// </summary>
		public class ChangeSubTab : NBase.NObject.IHandler
		{
			/// <summary>
			/// Index into Display.MainTabList naming which main tab's sub-tab strip this handler
			/// switches.
			/// </summary>
			int mainTabType;

			public ChangeSubTab(int mainTabType)
			{
				this.mainTabType = mainTabType;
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
				NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
				
				// The tapped key must be read here, during OnUp, and is used directly as the
				// sub-tab index.
				int totalSubIndex = (int)UIBase.NComponent.Static.Instance.Temp.Key ;
				// Stored first so the Display state already holds the new sub tab before the tab
				// widget changes and the refresh runs.
				cristalShopPopup.Display.SubTabType = totalSubIndex;

				cristalShopPopup.Display.MainTabList[mainTabType].SubTab.Change(totalSubIndex);
				
				NGameProcess.NField.NFunction.NCristalShop.CristalShop.DisplayReflash();
			}
		}

		/// <summary>
		/// Switches the main tab: hides the old tab's sub-tab strip, takes the sub tab to open for
		/// the new tab from CristalShopTabContainer, highlights both tabs, then refreshes.
		/// </summary>
		public class ChangeTab : NBase.NObject.IHandler
		{
			public ChangeTab()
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
				NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;

				int tabIndex = (int)UIBase.NComponent.Static.Instance.Temp.Key;
				// Read before MainTabType is overwritten, because the strip of the tab being left
				// must be hidden.
				int lastTabIndex = cristalShopPopup.Display.MainTabType;
				
				// 이전 tab 의 비활성화 처리
				cristalShopPopup.Display.MainTabList[lastTabIndex].SubTabObject.SetActive(false);
				
				// 현재 탭 selected 처리.
				cristalShopPopup.Display.MainTabType = tabIndex;

				// The sub tab to open comes from the table for the chosen main tab, not from the
				// previous SubTabType.
				cristalShopPopup.Display.SubTabType = Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.CristalShopTab.OpenSubTabIndex(tabIndex);
				
				// Runs when the stored sub-tab index is not a valid position in the new tab's
				// sub-tab array; with three sub-tab objects, an index of 3 enters this branch and
				// SubTabType is taken from OpenSubTabIndex again.
				if( cristalShopPopup.Display.MainTabList[tabIndex].SubTab.arrObj.Length <= cristalShopPopup.Display.SubTabType )
				{
					//OpenSubTabIndex 초기화 처리.
					Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.CristalShopTab.OpenSubTabIndex(tabIndex);
					//서브탭 selected 처리.
					cristalShopPopup.Display.SubTabType = Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.CristalShopTab.OpenSubTabIndex(tabIndex);
				}

				// Highlights the new main tab; the lines below index by MainTabType, which now
				// equals tabIndex.
				cristalShopPopup.Display.Tab.Change(tabIndex);
				
				// 다음 tab의 활성화 처리.
				cristalShopPopup.Display.MainTabList[cristalShopPopup.Display.MainTabType].SubTabObject.SetActive(true);
				
				// 다음 tab의 subTab Selected 처리.
				cristalShopPopup.Display.MainTabList[cristalShopPopup.Display.MainTabType].SubTab.Change(cristalShopPopup.Display.SubTabType);
				
				NGameProcess.NField.NFunction.NCristalShop.CristalShop.DisplayReflash();
			}
		}

		/// <summary>
		/// Closes the crystal shop; order matters because field.CristalShop is still needed by
		/// Close and Unload before it is set to null.
		/// </summary>
		public class Close : NBase.NObject.IHandler
		{
			public Close()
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
				Field field = NGameObject.NObject.Static.Instance.Field;

				field.CristalShop.Control.Close();

				// The mini dungeon ticket count is refreshed only when that popup exists.
				if (field.NewMiniDungeonPopup != null)
				{
					NGameProcess.NField.NFunction.NMiniDungeon.MiniDungeon.RefreshMiniDungeonPopupTicketCount();
				}

				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.CristalShop>.Unload(field.CristalShop);				
				// Cleared only after Unload, which still needs the reference.
				field.CristalShop = null;
				
				// The menu is re-enabled only when CheckMemory returns true.
				if (NGameProcess.NField.NFunction.NUI.Menu.CheckMemory())
				{
					NGameProcess.NField.NFunction.NUI.Menu.Enable();
				}
			}
		}
	}
}
