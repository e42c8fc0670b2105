/*
 * Toggles a play time choice in the mini dungeon info popup. The released item is read from
 * UIBase's Temp.Key. Pressing an item whose select button is active clears every item and sets
 * SelectPlayTimeListIndex to -1. Pressing an inactive item clears all items, then marks only that
 * one and stores its ListIndex, which the Enter handler later reads.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;
using NGameObject.NControl.NMiniDungeonPopup;
using UIBase.NComponent.NList;
using NObject = NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NPlayTime
{
	public class BtnSelect : IHandler
	{
		public 	BtnSelect()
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
			PlayTimeItem item = UIBase.NComponent.Static.Instance.Temp.Key as PlayTimeItem;

			Field field = NObject.Static.Instance.Field;
			MiniDungeonPopup control = field.MiniDungeonPopup.Control;
			NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.PlayTime panel = control.InfoPopup.PlayTime;		

			// The pressed item's own button state chooses the branch, so a second press on the
			// selected item deselects it.
			if( item.BtnSelect.Active.activeSelf == true )
			{
				// 선택됨 상태
				// buttonSelected 는 일단 focus를 끈다.
				foreach( ListItem x in panel.PlayTimeList.ListItem )
				{
					PlayTimeItem component = x.Item as PlayTimeItem;
					component.SelectedObject.SetActive( false );
					component.BtnSelect.SetState(false, true);
				}
				panel.SelectPlayTimeListIndex = -1;		
			}
			else
			{
				// 선택되지 않음 상태
				foreach( ListItem x in panel.PlayTimeList.ListItem )
				{
					PlayTimeItem component = x.Item as PlayTimeItem;
					// Every item is reset before the pressed one is marked, so at most one item
					// stays marked.
					component.SelectedObject.SetActive( false );
					component.BtnSelect.SetState( false, true);
				}				
				
				item.SelectedObject.SetActive(true);				
				item.BtnSelect.SetState(true, true);
				// ListIndex is the item's position in PlayTimeList, which Enter uses to index
				// ListItem.
				panel.SelectPlayTimeListIndex = item.ListIndex;		
			}
		}
	}
}
