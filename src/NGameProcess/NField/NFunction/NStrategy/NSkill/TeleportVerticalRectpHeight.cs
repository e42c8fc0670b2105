/*
 * Adds one row to the skill description list that shows the upward height of the teleport's
 * vertical area, as a localized label followed by VerticalRect.UpHeight. The current value is
 * compared with the previous skill level's value, if one is given. An unchanged or unpaired value
 * joins the label in the normal text, and a changed value becomes plus text.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
	// 순간이동 수직 영역 높이 설명문
	class TeleportVerticalRectpHeight : IDescription
	{
		public TeleportVerticalRectpHeight()
		{
		}

		public string Type
		{
			get
			{
				return "TeleportVerticalRectpHeight";
			}
		}

		public void AddContents(UIBase.NComponent.CUIListNew listView, bool current, bool baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
		{
			// A skill with no teleport data adds no row.
			if (flyweight.Logic.Teleport.Null == true)
			{
				return;
			}

			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);

			UIBase.NComponent.NList.ListItem uiListItemComponent = new UIBase.NComponent.NList.ListItem();
			UIBase.NObject.NList.UIListItem uiListItem = listView.Add(uiListItemComponent);
			// The row that listView.Add creates must be a DescriptionListItem, or controller is
			// null below.
			NGameObject.NControl.NSkillPopup.DescriptionListItem controller = uiListItem as NGameObject.NControl.NSkillPopup.DescriptionListItem;
			
			System.Text.StringBuilder normalContents = new System.Text.StringBuilder();
			System.Text.StringBuilder plusContents = new System.Text.StringBuilder();

			{
				normalContents.Append(message);

				// With no previous level, the height is always shown as normal text.
				if (prevflyweight == null)
				{
					normalContents.Append(flyweight.Logic.Teleport.VerticalRect.UpHeight);
					controller.SetNormalContents(uiListItemComponent, normalContents.ToString(), plusContents.ToString());
				}
				else
				{
					if (flyweight.Logic.Teleport.VerticalRect.UpHeight == prevflyweight.Logic.Teleport.VerticalRect.UpHeight)
					{
						normalContents.Append(flyweight.Logic.Teleport.VerticalRect.UpHeight);
						controller.SetNormalContents(uiListItemComponent, normalContents.ToString(), plusContents.ToString());
					}
					else
					{
						// Example: a previous UpHeight of 2 with a current 3 gives normal text of
						// just the label and plus text of 3; equal heights would append 3 to the
						// label instead.
						plusContents.Append(flyweight.Logic.Teleport.VerticalRect.UpHeight);
						controller.SetNormalContents(uiListItemComponent, normalContents.ToString(), plusContents.ToString());
					}
				}
			}
		}
	}
}
