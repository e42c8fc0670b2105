/*
 * Adds a description row for the minimum attack damage of a shot's sub-hits, found through a
 * skill's active state, hit and sub-hit orders. GetShotHitCalculateAttackDamageMinimum searches
 * State by stateOrder and that state's hits by hitOrder for a hit that carries a Shot. It then
 * sums DamageMinimum over the shot result's sub-hits whose Order equals subHitOrder. AddContents
 * calls the helper for both flyweight and prevflyweight and skips the row when the current lookup
 * fails. The sum goes in the first text when the previous lookup fails or gives the same value,
 * and in the second text otherwise.
 */
using ClientLogic.Table.NFlyweight.NBattle.NSkill;
using ClientLogic.Table.NFlyweight.NLanguage;
using System.Text;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using NGameObject.NControl.NSkillPopup;
using Swift.Infra.NFlyweight;

namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NStrategy
            {
                namespace NSkill
                {
                    using Skill = ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill;
                    class ShotHitCalculateAttackDamageMinimum : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "ShotHitCalculateAttackDamageMinimum"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            int min = 0;

                            // The helper sets min to 0 before any check, but a failed lookup drops
                            // the row, so that 0 is never shown.
                            bool valid = GetShotHitCalculateAttackDamageMinimum(flyweight, stateOrder, hitOrder, subHitOrder, out min);
                            if (valid == false)
                            {
                                return;
                            }

                            string message = Language.Static.Instance.GetMessage(languageCode);

                            ListItem listItem = new ListItem();
                            DescriptionListItem listItemDesc = listView.Add(listItem, false) as DescriptionListItem;

                            StringBuilder text = new StringBuilder();
                            StringBuilder nextText = new StringBuilder();

                            text.Append(message);

                            int prevValue = 0;
                            // prevflyweight may be null. The helper then returns false and the
                            // current sum is shown as unchanged.
                            valid = GetShotHitCalculateAttackDamageMinimum(prevflyweight, stateOrder, hitOrder, subHitOrder, out prevValue);
                            if (valid == false)
                            {
                                text.Append(min.ToString());

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // The comparison is on the summed values: 120 now against 120 before
                            // keeps a single value in text.
                            if (min == prevValue)
                            {
                                text.Append(min.ToString());

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // A differing sum, for example 150 against 120, leaves only the label
                            // in text and puts 150 in nextText.
                            nextText.Append(min.ToString());

                            listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                        }

                        /// <summary>
                        /// Returns true as soon as a shot result is found, even if no sub-hit
                        /// matches subHitOrder. In that case the sum stays 0.
                        /// </summary>
                        bool GetShotHitCalculateAttackDamageMinimum(Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, int subHitOrder, out int sumDamageMinimum)
                        {
                            sumDamageMinimum = 0;

                            if (flyweight == null)
                            {
                                return false;
                            }

                            // A skill without active data has no states to search, so the lookup
                            // fails.
                            if (flyweight.Logic.Active.Null)
                            {
                                return false;
                            }

                            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight result = null;

                            // The break below leaves only the inner loop. A later state with the
                            // same Order can therefore replace a result found in an earlier one.
                            foreach (Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement state in flyweight.Logic.Active.State)
                            {
                                if (stateOrder != state.Order)
                                {
                                    continue;
                                }

                                foreach (Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.HitElement hit in state.Result.Hit)
                                {
                                    if (hitOrder != hit.Order)
                                    {
                                        continue;
                                    }

                                    // Hits without a Shot are skipped, so within a state the first
                                    // hit with a matching Order that has a Shot supplies the
                                    // result.
                                    if (hit.Calculate.Shot == null)
                                    {
                                        continue;
                                    }

                                    result = hit.Calculate.Shot.Result;
                                    break;
                                }
                            }

                            if (result == null)
                            {
                                return false;
                            }

                            // 여러개의 타격이 존재하는 경우에는 합산을 해준다.

                            foreach (Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.HitElement hit in result.Hit)
                            {
                                // Several sub-hits can share one Order. With subHitOrder 2 and
                                // sub-hits of Order 2 carrying minima 40 and 60, the sum is 100.
                                if (subHitOrder != hit.Order)
                                {
                                    continue;
                                }

                                // A matching sub-hit without an Attack adds nothing to the sum.
                                if (hit.Calculate.Attack == null)
                                {
                                    continue;
                                }

                                sumDamageMinimum += hit.Calculate.Attack.DamageMinimum;
                            }

                            return true;
                        }

                    }

                }
            }
        }
    }
}
