/*
 * Adds one skill popup row giving a hit's buff duration in seconds with a localized unit, and
 * compares it with the same state and hit of a previous skill. GetTimeLength reads TimeLength from
 * the matching hit's buff data as a float. AddContents converts that value to seconds and calls
 * the lookup for the current skill and then for prevflyweight. The seconds text goes after the
 * label in the base text when there is no previous value or the values are equal, and alone into
 * the difference text when they differ.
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
    class HitCalculateBuffTimeLength : IDescription
    {
        public HitCalculateBuffTimeLength()
        {
        }

        public string Type
        {
            get
            {
                return "HitCalculateBuffTimeLength";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight,
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            float curSec = 0.0f;
            bool getResult = GetTimeLength(flyweight, stateOrder, hitOrder, out curSec);
            // False comes only from a null flyweight or missing active data, so a skill with no
            // matching hit still gets a row showing 0.
            if (false == getResult) return;

            string sec = Language.Static.Instance.GetMessage("SkillDesc.Second");
            // The stored value is divided by 1000, so 2500 becomes 2.5, and the unit message is
            // appended after it.
            float desc = curSec * 1 / 1000;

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

            float prevSec = 0.0f;
            getResult = GetTimeLength(prevflyweight, stateOrder, hitOrder, out prevSec);

            if (false == getResult)
            {
                baseDescriptionString.Append(secStringBuilder);
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            // The stored floats are compared with exact equality before the division.
            if (curSec == prevSec)
            {
                baseDescriptionString.Append(secStringBuilder);
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            differenceDescriptionString.Append(secStringBuilder);
            descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());      
        }

        /// <summary>
        /// Hits with a matching order but no buff data are skipped, so a later matching hit that
        /// has a buff can supply the length; the first such hit ends the inner loop. Returns true
        /// whenever the active data exists and leaves 0 when nothing matched.
        /// </summary>
        private bool GetTimeLength(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, out float timeLength)
        {
            timeLength = 0.0f;

            if (null == flyweight) return false;
            if (flyweight.Logic.Active.Null) return false;

            foreach (var stateElementIterator in flyweight.Logic.Active.State)
            {
                if (stateOrder != stateElementIterator.Order) continue;

                foreach (var hitElementIterator in stateElementIterator.Result.Hit)
                {
                    if (hitOrder != hitElementIterator.Order) continue;

                    if (null == hitElementIterator.Calculate.Buff) continue;
                    timeLength = hitElementIterator.Calculate.Buff.TimeLength;
                    break;
                }
            }

            return true;
        }
    }
}
