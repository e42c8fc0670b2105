/*
 * Item picker for a potential scroll: a close button, a CUIListNew list and an empty-state label,
 * with CloseButton pushed onto StackBackButton.
 */
namespace NGameObject.NControl
{
	using System.Collections.Generic;
	using UnityEngine;
	using UIBase;
	using UIBase.NComponent;
	using Logic.NFeature;

	public class PotentialScrollItemSelect : IControl
	{
		public CUIButton CloseButton;
		public CUIListNew List;
		public CUIText DescEmpty;

		public override void SetBackButton()
		{
			StackBackButton.Push(CloseButton);
		}
	}
}
