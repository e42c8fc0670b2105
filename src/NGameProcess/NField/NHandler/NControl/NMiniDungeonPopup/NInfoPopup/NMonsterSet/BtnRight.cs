/*
 * Moves the monster set carousel one entry to the right on button release. The last index is the
 * selected item's Dummys count minus one. It raises SelectMonsterSetListIndex, updates both arrow
 * button states and scrolls the list by one item width in the negative x direction.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using UnityEngine;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;
using NObject = NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NMonsterSet
{
	public class BtnRight : IHandler
	{
		public 	BtnRight()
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
			
			int MaxListIndex = selectedItem.Flyweight.Dummys.Count;

			// The last valid index is Dummys.Count - 1; with a count of 3, index 2 is the end and
			// the press is ignored.
			if(monsterSet.SelectMonsterSetListIndex >= MaxListIndex - 1)
				return;
			
			monsterSet.SelectMonsterSetListIndex++;
			
			// Landing on the last index turns the right arrow's state off.
			if(monsterSet.SelectMonsterSetListIndex == MaxListIndex - 1)
				monsterSet.BtnRight.SetState(false, true);
				
			// Any index above 0 turns the left arrow's state on.
			if(monsterSet.SelectMonsterSetListIndex > 0)
				monsterSet.BtnLeft.SetState(true, true);
				
			float currentPos = monsterSet.MonsterList.ScrollView.transform.localPosition.x;
			
			float moveSize = selectedItem.DefaultSize.x;
										
			float newPosition = currentPos - moveSize;
			
			monsterSet.MonsterList.ScrollView.DisableSpring();			
			// The negative step mirrors BtnLeft's positive one, so one press each way returns the
			// content to where it started.
			monsterSet.MonsterList.ScrollView.MoveRelative( new Vector2( -1.0f * moveSize, 0.0f));
			return;
		}
	}
}
