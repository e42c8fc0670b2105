/*
 * List item type that adds nothing to UIListItem beyond an empty constructor.
 */
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NMasterPiece
{
	public class ListItemCurtain : UIListItem
	{
		public ListItemCurtain()
		{
		}
	}
}
