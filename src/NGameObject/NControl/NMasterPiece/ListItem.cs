/*
 * Master piece list row: icon, label icon, select button, name, normal and reserved frames, cost
 * markers, and the logic Item, hidden from the inspector.
 */
using Logic.NFeature;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NMasterPiece
{
	public class ListItem : UIListItem
	{
		public CUISprite Icon;
		public CUISprite LabelIcon;
		public CUIButton Select;
		public CUIText ItemName;

		public GameObject Frame;
		public GameObject FrameReserved;

		// 코스트 정보를 표시하는 Base
		public GameObject IsBase;
		public GameObject IsCost;

		[HideInInspector]
		public Item LogicItem;
	}
}
