/*
 * Master piece item selection popup. It holds the close button, the list, empty-list text and cost
 * title and description objects, and registers CloseButton on the back-button stack.
 */
using NGameObject.NObject;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UIBase.NObject;
using UnityEngine;

namespace NGameObject.NControl.NMasterPiece
{
	public class ItemSelect : IControl
	{
		public CUIButton CloseButton;

		public CUIListNew List;
		public CUIText DescEmpty;

		// 코스트 정보를 표시하는 Base
		public GameObject TitleBase;
		public GameObject TitleCost;
		public GameObject DescBase;
		public GameObject DescCost;

		public override void SetBackButton()
		{
			StackBackButton.Push(CloseButton);
		}
	}
}
