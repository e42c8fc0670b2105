/*
 * Adds the description of one buff option from a hit's rotating buff list to a skill popup and
 * compares it with the same position in a previous skill. GetOption finds the matching state and
 * hit and counts through the RotationBuff.Buff elements from 0 until it reaches elementIndex. It
 * then takes the option of that element's first process element. AddContents passes the previous
 * option, possibly null, and the current one to CommonOption.BuildDescription along with listView
 * and languageCode.
 */
using Logic.NTable.NFlyweight.NBattle.NSkill;
using Logic.NTable.NSubFlyweight;

using NGameObject.NControl.NSkillPopup;

using Swift.Infra.Basis;

using System;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    class HitCalculateRotationBuffOption : IDescription
    {
        public HitCalculateRotationBuffOption()
        {
        }

        public string Type
        {
            get
            {
                return "HitCalculateRotationBuffOption";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight,
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            Option curOption = GetOption(flyweight, stateOrder, hitOrder, elementIndex);
            // No description is built when the current skill has no option at elementIndex.
            if (null == curOption) return;

            Option prevOption = GetOption(prevflyweight, stateOrder, hitOrder, elementIndex);

            CommonOption.BuildDescription(listView, prevOption, curOption, languageCode);
        }

        /// <summary>
        /// 추출할 옵션 정보들을 얻어낸다.
        /// </summary>
        /// <param name="flyweight">스킬</param>
        /// <param name="stateOrder">스킬상태 순위</param>
        /// <param name="hitOrder">스킬명중 순위</param>
        /// <param name="elementIndex">요소 순위</param>
        private Option GetOption(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, int elementIndex)
        {
            if (null == flyweight) return null;

            if (flyweight.Logic.Active.Null) return null;

            Option resultOption = null;

            foreach (var stateItr in flyweight.Logic.Active.State)
            {
                if (stateOrder != stateItr.Order) continue;

                foreach (var hitItr in stateItr.Result.Hit)
                {
                    // Every hit with a matching order is examined, not only the first: a later one
                    // can replace the option, and a later one without rotating buff data makes the
                    // result null.
                    if (hitOrder != hitItr.Order) continue;

                    // A matching hit without rotating buff data ends the lookup with null instead
                    // of moving on to another hit.
                    if (null == hitItr.Calculate.RotationBuff) return null;

                    int curElementIndex = 0;

                    foreach (var buffElement in hitItr.Calculate.RotationBuff.Buff)
                    {
                        // Positions are counted from 0, so elementIndex 2 skips the first two
                        // elements and reads the third; an index past the end leaves the option
                        // null.
                        if (curElementIndex != elementIndex) 
                        {
                            curElementIndex++;
                            continue;
                        }
                        
                        curElementIndex++;

                        foreach (var processElement in buffElement.ProcesssElements)
                        {
                            // The option is the first process element's own option.
                            resultOption = processElement.Option;
                            break;
                        }
                        // Only the element at elementIndex is read, and the remaining elements are
                        // not visited.
                        break;
                    }
                }
            }

            if (null == resultOption) return null;

            return resultOption;
        }
    }
}
