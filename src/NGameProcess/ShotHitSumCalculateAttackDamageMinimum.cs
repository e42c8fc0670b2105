/*
 * Adds a description row for the total minimum attack damage across every sub-hit of a skill's
 * shot. GetShotHitSumCalculateAttackDamageMinimum finds the state by stateOrder and the first hit
 * with a matching hitOrder that has a Shot. It then adds up DamageMinimum over all the shot
 * result's sub-hits that carry an Attack, with no filter on sub-hit order. AddContents receives
 * subHitOrder but never passes it on. It computes the total for flyweight and prevflyweight and
 * puts the current total in the first text when there is nothing to compare or the totals match.
 * When the totals differ, it goes in the second text.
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
                    class ShotHitSumCalculateAttackDamageMinimum : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "ShotHitSumCalculateAttackDamageMinimum"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            int min = 0;

                            // subHitOrder is not passed here: every sub-hit counts toward the
                            // total.
                            bool valid = GetShotHitSumCalculateAttackDamageMinimum(flyweight, stateOrder, hitOrder, out min);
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
                            // A null prevflyweight or a failed lookup returns false, and the total
                            // is shown as unchanged.
                            valid = GetShotHitSumCalculateAttackDamageMinimum(prevflyweight, stateOrder, hitOrder, out prevValue);
                            if (valid == false)
                            {
                                text.Append(min.ToString());

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // The totals are compared directly. 30 now against 30 before keeps a
                            // single value.
                            if (min == prevValue)
                            {
                                text.Append(min.ToString());

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // A differing total, for example 45 against 30, leaves the label alone
                            // in text and puts 45 in nextText.
                            nextText.Append(min.ToString());

                            listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                        }

                        /// <summary>
                        /// Returns true once a shot result is found, even if no sub-hit has an
                        /// Attack. In that case the total is 0.
                        /// </summary>
                        bool GetShotHitSumCalculateAttackDamageMinimum(Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, out int sumDamageMinimum)
                        {
                            sumDamageMinimum = 0;

                            if (flyweight == null)
                            {
                                return false;
                            }

                            if (flyweight.Logic.Active.Null)
                            {
                                return false;
                            }

                            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight result = null;

                            // The break inside leaves only the hit loop. A later state with the
                            // same Order can overwrite the result chosen earlier.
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

                                    // Hits without a Shot are skipped, so the first hit with a
                                    // matching Order that has a Shot supplies the sub-hits.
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
                                // Sub-hits that carry no attack are skipped. For example, 10, 15
                                // and 5 add up to 30.
                                if (hit.Calculate.Attack == null)
                                {
                                    continue;
                                }

                                // Each sub-hit with an Attack adds its DamageMinimum to the
                                // running total started at 0.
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
