/*
 * Item picker for a potential stamp with the same three fields as PotentialScrollItemSelect: a
 * close button, a CUIListNew list and an empty-state label. CloseButton is pushed onto
 * StackBackButton.
 */
namespace NGameObject.NControl
{
	using NGameObject.NObject.NField.NControl;
	using System.Collections.Generic;
	using UnityEngine;
	using UIBase;
	using UIBase.NComponent;
	using ClientLogic.Table.NFlyweight.NItem;
	using Logic.NFeature;
	using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;

	public class PotentialStampItemSelect : IControl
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
