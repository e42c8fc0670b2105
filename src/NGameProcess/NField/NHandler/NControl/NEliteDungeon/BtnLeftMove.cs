/*
 * Scrolls the elite dungeon card list one card to the right in screen terms, toward earlier cards,
 * by moving the scroll view by a positive x offset. It snaps a position that sits between cards
 * back onto a card boundary. A card's width is its icon sprite width plus a 25 gap.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NEliteDungeon
{
	public class BtnLeftMove : NBase.NObject.IHandler
	{
		public BtnLeftMove(){}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}
		public void OnUp()
		{
			NGameObject.NControl.EliteDungeon eliteDungeon = NGameObject.NObject.Static.Instance.Field.EliteDungeon.Control;
			// An x position of 0 is the start of the list, so nothing moves.
			if (eliteDungeon.DungeonList.ScrollView.transform.localPosition.x == 0) { return; }
			
			int cardItemWidth;
			NGameObject.NControl.NEliteDungeon.DungeonInfo targetDungeonInfo = (NGameObject.NControl.NEliteDungeon.DungeonInfo)eliteDungeon.DungeonList.Item;
			cardItemWidth = (targetDungeonInfo.ItemIcon.Sprite.width + 25); // item width + gap
			
			float to = cardItemWidth; // basic move
			
			float plusPos = eliteDungeon.DungeonList.ScrollView.transform.localPosition.x + cardItemWidth;
			
			// When one more card's width would bring x to 156 or more, the move is set to x plus
			// one card's width instead of a single card width.
			if (plusPos >= 156)
			{
				to = plusPos;
			}
			else
			{
				// C# remainder keeps the sign of x, so with 125-wide cards x -300 gives -50, and
				// the move is 125 - (125 - 50) = 50, landing on -250; an aligned x -250 gives 0
				// and moves a full 125.
				float restPos = eliteDungeon.DungeonList.ScrollView.transform.localPosition.x % cardItemWidth;
				
				if (restPos != 0) // if rest exist
				{
					to = to - (cardItemWidth + restPos); // move to left by rest position
				}
			}
			
			// The spring is turned off before the relative move.
			eliteDungeon.DungeonList.ScrollView.DisableSpring();
			eliteDungeon.DungeonList.ScrollView.MoveRelative( new Vector2(to, 0) );
		}
	}
}
