/*
 * Adds one skill popup row giving a hit's rotating buff duration in seconds with a localized unit,
 * and compares it with the same state and hit of a previous skill. GetTimeLength reads
 * RotationBuff.TimeLength as an int from the matching hit. AddContents converts that value to
 * seconds and then calls the lookup again for prevflyweight. The seconds text follows the label in
 * the base text when there is no previous value or the stored values are equal, and stands alone
 * in the difference text when they differ.
 */
using ClientLogic.Table.NFlyweight.NLanguage;

using Logic.NTable.NFlyweight.NBattle.NSkill;
using Logic.NTable.NSubFlyweight;

using NGameObject.NControl.NSkillPopup;

using Swift.Infra.Basis;

using System;
using System.Text;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    class HitCalculateRotationBuffTimeLength : IDescription
    {
        public HitCalculateRotationBuffTimeLength()
        {
        }

        public string Type
        {
            get
            {
                return "HitCalculateRotationBuffTimeLength";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight,
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            int curSec = 0;
            bool getResult = GetTimeLength(flyweight, stateOrder, hitOrder, out curSec);
            // The method returns early only for a null flyweight or missing active data; if
            // nothing matches, it still adds a row showing 0.
            if (false == getResult) return;

            string sec = Language.Static.Instance.GetMessage("SkillDesc.Second");
            // Casting to float before dividing keeps the fraction: 1500 gives 1.5, where integer
            // division would give 1.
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
            getResult = GetTimeLength(prevflyweight, stateOrder, hitOrder, out prevSec);

            if (false == getResult)
            {
                baseDescriptionString.Append(secStringBuilder);
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            // The values are compared as stored integers, before conversion to seconds.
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
        /// Matching hits without rotating buff data are skipped so a later hit with the same order
        /// can supply the length, and the first hit that has it ends the inner loop. A later state
        /// with the same order can still replace the value.
        /// </summary>
        private bool GetTimeLength(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, out int timeLength)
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

                    if (null == hitElementIterator.Calculate.RotationBuff) continue;
                    timeLength = hitElementIterator.Calculate.RotationBuff.TimeLength;
                    break;
                }
            }

            return true;
        }
    }
}
