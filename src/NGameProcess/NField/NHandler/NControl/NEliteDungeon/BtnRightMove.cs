/*
 * Scrolls the elite dungeon card list toward later cards by moving the scroll view by a negative x
 * offset. It aligns to card boundaries and stops once the remaining cards fit in the panel.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NEliteDungeon
{
	public class BtnRightMove : NBase.NObject.IHandler
	{
		public BtnRightMove(){}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}
		public void OnUp()
		{
			NGameObject.NControl.EliteDungeon eliteDungeon = NGameObject.NObject.Static.Instance.Field.EliteDungeon.Control;

			int cardItemWidth;
			NGameObject.NControl.NEliteDungeon.DungeonInfo testObj = (NGameObject.NControl.NEliteDungeon.DungeonInfo)eliteDungeon.DungeonList.Item;
			cardItemWidth = (testObj.ItemIcon.Sprite.width + 25); // item width + gap

			// The limit is the list's full width with a negative sign, for example 10 cards of 125
			// give -1250.
			float dropLimit = eliteDungeon.DungeonList.ListItem.Count * -cardItemWidth;

			// Adding the panel width, for example 500, gives -750, and a position below that makes
			// the handler return without moving.
			float secondDropLimit = dropLimit + eliteDungeon.DungeonList.ScrollView.panel.width;

			if (eliteDungeon.DungeonList.ScrollView.transform.localPosition.x < secondDropLimit) { return; }

			float restPos = eliteDungeon.DungeonList.ScrollView.transform.localPosition.x % cardItemWidth;
			// With x -300 the remainder is -50, so to is 75 and x moves to -375; an aligned x -250
			// moves by a full 125 to -375.
			float to = (cardItemWidth + restPos);
			
			eliteDungeon.DungeonList.ScrollView.DisableSpring();
			eliteDungeon.DungeonList.ScrollView.MoveRelative( new Vector2(-to, 0) );
		}
	}
}
