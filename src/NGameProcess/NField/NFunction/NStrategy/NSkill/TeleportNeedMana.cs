/*
 * Adds one row to the skill description list that shows the teleport's mana cost as a localized
 * label followed by the NeedMana value. When a previous skill level is given, the two costs are
 * compared. An unchanged cost is appended to the normal text. A changed cost goes to the plus text
 * instead, so the normal text holds only the label.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
	// 순간이동 소모마나 설명문
	class TeleportNeedMana : IDescription
	{
		public TeleportNeedMana()
		{
		}

		public string Type
		{
			get
			{
				return "TeleportNeedMana";
			}
		}

		public void AddContents(UIBase.NComponent.CUIListNew listView, bool current, bool baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
		{
			// A skill with no teleport data adds no row at all.
			if (flyweight.Logic.Teleport.Null == true)
			{
				return;
			}

			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);

			UIBase.NComponent.NList.ListItem uiListItemComponent = new UIBase.NComponent.NList.ListItem();
			UIBase.NObject.NList.UIListItem uiListItem = listView.Add(uiListItemComponent);
			// The row that listView.Add creates must be a DescriptionListItem, or controller is
			// null when the calls below use it.
			NGameObject.NControl.NSkillPopup.DescriptionListItem controller = uiListItem as NGameObject.NControl.NSkillPopup.DescriptionListItem;
			
			System.Text.StringBuilder normalContents = new System.Text.StringBuilder();
			System.Text.StringBuilder plusContents = new System.Text.StringBuilder();

			{
				normalContents.Append(message);

				// With no previous level to compare against, the value always counts as normal
				// text.
				if (prevflyweight == null)
				{
					normalContents.Append(flyweight.Logic.Teleport.NeedMana);
					controller.SetNormalContents(uiListItemComponent, normalContents.ToString(), plusContents.ToString());
				}
				else
				{
                    if (flyweight.Logic.Teleport.NeedMana == prevflyweight.Logic.Teleport.NeedMana)
					{
						normalContents.Append(flyweight.Logic.Teleport.NeedMana);
						controller.SetNormalContents(uiListItemComponent, normalContents.ToString(), plusContents.ToString());
					}
					else
					{
						// Example: a previous NeedMana of 20 with a current 25 gives normal text
						// of just the label and plus text of 25; a current 20 would give the label
						// followed by 20.
						plusContents.Append(flyweight.Logic.Teleport.NeedMana);
						controller.SetNormalContents(uiListItemComponent, normalContents.ToString(), plusContents.ToString());
					}
				}
			}
		}
	}
}
