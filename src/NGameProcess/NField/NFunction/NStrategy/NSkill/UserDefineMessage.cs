/*
 * Adds a row for a free-form localized message written as label/value. The value is checked
 * against the previous level's description entry that has the same label. An unchanged value, or
 * one with no previous entry, is appended to the label as normal text. A changed value becomes
 * plus text. A message without a slash shows only its label.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
	class UserDefineMessage : IDescription
	{
		public UserDefineMessage()
		{
		}

		public string Type
		{
			get
			{
				return "UserDefineMessage";
			}
		}

		public void AddContents(UIBase.NComponent.CUIListNew listView, bool current, bool baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
		{
			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);

			char[] tokens = { '/' };
			// Example: "Range/5" splits into "Range" and "5"; any parts after the second are
			// ignored.
			string[] result = message.Split(tokens);

			System.Text.StringBuilder normalContents = new System.Text.StringBuilder();
			System.Text.StringBuilder plusContents = new System.Text.StringBuilder();

			normalContents.Append(result[0]);

			Dictionary<string, string> prevColumnDic = new Dictionary<string, string>();

			// With fewer than two parts there is no value, so the row shows only result[0] with
			// empty plus text.
			if (2 <= result.Length)
			{
				if (null != prevflyweight)
				{
					foreach (ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.BinaryFlyweight.ColumnElement e in prevflyweight.DescriptionSet.Current)
					{
						string prevMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(e.LanguageCode);

						string[] prevResult = prevMessage.Split(tokens);
						// Previous entries without a slash cannot be paired by label and are
						// skipped.
						if (2 > prevResult.Length)
						{
							continue;
						}

						// Dictionary.Add throws ArgumentException if two previous entries share
						// the same label.
						prevColumnDic.Add(prevResult[0], prevResult[1]);
					}
				}
				string outValue;
				bool isExist = prevColumnDic.TryGetValue(result[0], out outValue);

				if (false == isExist)
				{
					// With no previous entry for this label, or no previous level at all, label
					// and value are joined with no separator, e.g. "Range5".
					normalContents.Append(result[1]);
				}
				else 
				{
					// Equal values go into the normal text; otherwise the current value
					// goes into the plus text.
					if (result[1].Equals(outValue))
					{
						normalContents.Append(outValue);
					}
					else
					{
						// Example: a previous "Range/3" with a current "Range/5" gives normal text
						// "Range" and plus text "5".
						plusContents.Append(result[1]);
					}
				}
			}

			UIBase.NComponent.NList.ListItem uiListItemComponent = new UIBase.NComponent.NList.ListItem();
			UIBase.NObject.NList.UIListItem uiListItem = listView.Add(uiListItemComponent);
			NGameObject.NControl.NSkillPopup.DescriptionListItem controller = uiListItem as NGameObject.NControl.NSkillPopup.DescriptionListItem;
			
			controller.SetNormalContents(uiListItemComponent, normalContents.ToString(), plusContents.ToString());
		}
	}
}
