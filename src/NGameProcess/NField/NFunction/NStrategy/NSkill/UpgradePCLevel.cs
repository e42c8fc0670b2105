/*
 * Adds a row stating the player level a skill requires, colored by whether the player has reached
 * that level. For base descriptions, the level comes from the matching entry in the player's job
 * skill set to buy. Otherwise it comes from the skill's upgrade data.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill 
{
	class UpgradePCLevel : IDescription 
	{
		public UpgradePCLevel()
		{
		}

		public string Type
		{
			get
			{
				return "UpgradePCLevel";
			}
		}

		public void AddContents(UIBase.NComponent.CUIListNew listView, bool current, bool baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
		{
			int desiredLevel = 0;
			if (baseDesc == true) 
			{
				Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight logic = flyweight.Logic;
				// There is no break, so if several elements share the root flyweight, the last
				// one's PCLevel wins; with no match the level stays 0.
				foreach (Logic.NTable.NFlyweight.NBattle.SkillSet.Flyweight.SkillElement e in Logic.Static.Entity.User.Property.Player.Job.BuySkillSet.Flyweight.Skill ) {
					if ( logic.rootFlyweight == e.Flyweight ) {
						desiredLevel = e.PCLevel.Value;
					}
				}
				// Base descriptions always use this fixed language code and ignore the one passed
				// in.
				languageCode = "SkillDesc.UpgradePCLevel";
			}
			else 
			{
				desiredLevel =flyweight.Logic.Upgrade.RequiredLevel;
			}

			// A required level of 0 adds no row, including when no skill set element matched.
			if (desiredLevel == 0)
			{
				return;
			}
			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
			Color pColor;
			int currentLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
			// Example: a requirement of 30 at player level 25 is shown in red; a requirement of 25
			// at level 25 is not greater, so it gets the other fixed color.
			if (desiredLevel > currentLevel) 
			{
				pColor = Color.red;
			} 
			else 
			{
				pColor = new Color32(0, 176, 202, 255);
			}
			UIBase.NComponent.NList.ListItem uiListItemComponent = new UIBase.NComponent.NList.ListItem();
			UIBase.NObject.NList.UIListItem uiListItem = listView.Add(uiListItemComponent);
			NGameObject.NControl.NSkillPopup.DescriptionListItem controller = uiListItem as NGameObject.NControl.NSkillPopup.DescriptionListItem;
			controller.SetUpgradePCLevelContents( uiListItemComponent, message, desiredLevel.ToString(), pColor );
		}
	}
}
