/*
 * Moves the monster set carousel one entry to the left on button release. It lowers
 * MonsterSet.SelectMonsterSetListIndex and refuses to go below 0. It then updates the states of
 * both arrow buttons and scrolls the list by the selected item's width, so the view follows the
 * index.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using UnityEngine;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;
using NObject = NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NMonsterSet
{
	public class BtnLeft : IHandler
	{
		public 	BtnLeft()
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
			Field field = NObject.Static.Instance.Field;

			MiniDungeonPopup control = field.MiniDungeonPopup.Control;
			MonsterSet monsterSet = control.InfoPopup.MonsterSet;

			MonsterSetItem selectedItem = monsterSet.MonsterList.ListItem[monsterSet.SelectMonsterSetListIndex].Item as MonsterSetItem;

			// At index 0 there is nothing further to the left, so the press does nothing.
			if(monsterSet.SelectMonsterSetListIndex <= 0)
				return;			

			monsterSet.SelectMonsterSetListIndex--;

			if(monsterSet.SelectMonsterSetListIndex == 0)
				monsterSet.BtnLeft.SetState(false, true);
				
			int MaxListIndex = selectedItem.Flyweight.Dummys.Count;
			
			// Moving away from the end sets the right arrow on again; the end is taken from the
			// selected item's Dummys count.
			if(monsterSet.SelectMonsterSetListIndex < MaxListIndex - 1)
				monsterSet.BtnRight.SetState(true, true);
						
			float currentPos = monsterSet.MonsterList.ScrollView.transform.localPosition.x;
			
			// The step is the DefaultSize.x of the item that was selected before the move.
			float moveSize = selectedItem.DefaultSize.x;
			
			float newPosition = currentPos + moveSize;

			monsterSet.MonsterList.ScrollView.DisableSpring();
			// Spring is disabled first; a positive x step shifts the content by one item width the
			// opposite way from BtnRight.
			monsterSet.MonsterList.ScrollView.MoveRelative(new Vector2(moveSize, 0.0f));
			return;
		}
	}
}
