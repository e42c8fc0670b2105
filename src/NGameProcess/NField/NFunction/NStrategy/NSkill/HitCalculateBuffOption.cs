/*
 * Adds the description of a hit's buff option to a skill popup and compares it with the same state
 * and hit of a previous skill. GetOption finds the matching state and hit and takes the Option of
 * the first process element of that hit's buff. AddContents passes both options, with the previous
 * one possibly null, to CommonOption.BuildDescription along with listView and languageCode.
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
    class HitCalculateBuffOption : IDescription
    {
        public HitCalculateBuffOption()
        {
        }

        public string Type
        {
            get
            {
                return "HitCalculateBuffOption";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight,
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            Option curOption = GetOption(flyweight, stateOrder, hitOrder, elementIndex);
            // Nothing is built when the current skill has no such option; a missing previous
            // option is still passed on as null.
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
                    if (hitOrder != hitItr.Order) continue;

                    // The first hit with a matching order decides: if it has no buff data or no
                    // Flyweight, the lookup returns null instead of trying another hit.
                    if (null == hitItr.Calculate.Buff) return null;

                    if (null == hitItr.Calculate.Buff.Flyweight) return null;

                    // Only the first process element is read; an empty list leaves the option
                    // null.
                    foreach (var processElement in hitItr.Calculate.Buff.Flyweight.ProcesssElements)
                    {
                        resultOption = processElement.Option;
                        break;
                    }

                    // This stops at the first matching hit, but later states with the same order
                    // are still visited and can replace the option.
                    break;
                }
            }

            if (null == resultOption) return null;

            return resultOption;
        }
    }
}
