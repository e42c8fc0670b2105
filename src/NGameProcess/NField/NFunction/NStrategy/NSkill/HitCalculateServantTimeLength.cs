/*
 * Adds one skill popup row giving how long a hit's servant lasts, in seconds with a localized
 * unit, and compares it with the same state and hit of a previous skill. GetServantTimeLength
 * reads Servant.TimeLength from the first matching hit. AddContents converts that value to seconds
 * and then calls the lookup for prevflyweight. The seconds text follows the label in the base text
 * when there is no previous value or the stored values match, and stands alone in the difference
 * text when they differ.
 */
using ClientLogic.Table.NFlyweight.NLanguage;

using Logic.NTable.NFlyweight.NBattle.NSkill;

using NGameObject.NControl.NSkillPopup;

using System;
using System.Text;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    class HitCalculateServantTimeLength : IDescription
    {
        public HitCalculateServantTimeLength()
        {
        }

        public string Type
        {
            get
            {
                return "HitCalculateServantTimeLength";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, 
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            int curSec = 0;
            bool getResult = GetServantTimeLength(flyweight, stateOrder, hitOrder, out curSec);
            // No row is added when the skill has no active data or the first matching hit has no
            // servant data.
            if (false == getResult) return;

            string sec = Language.Static.Instance.GetMessage("SkillDesc.Second");
            // The division is done as a float, so 3500 becomes 3.5 rather than 3.
            float desc = (float)curSec * 1 / 1000;

            StringBuilder secStringBuilder = new StringBuilder();
            secStringBuilder.Append(desc);
            secStringBuilder.Append(sec);

            string descriptionDefaultString = Language.Static.Instance.GetMessage(languageCode);

            ListItem listItemInfo = new ListItem();
            var listItem = listView.Add(listItemInfo, false);
            DescriptionListItem descriptionListItem = listItem as DescriptionListItem;

            StringBuilder baseDescriptionString = new StringBuilder(); // 더할 문장이 이곳으로..
            StringBuilder differenceDescriptionString = new StringBuilder(); // 더할 문장이 이곳으로..

            baseDescriptionString.Append(descriptionDefaultString);

            int prevSec = 0;
            getResult = GetServantTimeLength(prevflyweight, stateOrder, hitOrder, out prevSec);

            // A previous skill without the data is shown like a first level, with empty difference
            // text.
            if (false == getResult)
            {
                baseDescriptionString.Append(secStringBuilder);
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            if (curSec == prevSec)
            {
                baseDescriptionString.Append(secStringBuilder);
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            // When the stored values differ, such as 3500 against 3000, only the label stays in
            // the base text and the new seconds text goes into the difference text.
            differenceDescriptionString.Append(secStringBuilder);
            descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());      
        }

        private bool GetServantTimeLength(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, out int timeLength)
        {
            timeLength = 0;

            if (null == flyweight) return false;
            if (flyweight.Logic.Active.Null) return false;

            foreach (var stateElementIterator in flyweight.Logic.Active.State)
            {
                if (stateOrder != stateElementIterator.Order) continue;

                foreach (var hitElementIterator in stateElementIterator.Result.Hit)
                {
                    if (hitOrder != hitElementIterator.Order) continue;

                    // Missing servant data on the first matching hit fails the lookup instead of
                    // moving on; if nothing matches at all, the method returns true with 0.
                    if (null == hitElementIterator.Calculate.Servant) return false;
                    timeLength = hitElementIterator.Calculate.Servant.TimeLength;
                    break;
                }
            }

            return true;
        }
    }
}
