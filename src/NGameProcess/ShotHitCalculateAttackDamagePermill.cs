/*
 * Adds a description row for the damage permill of one sub-hit of a skill's shot, shown as a
 * rounded percentage text. GetShotHitCalculateAttackDamagePermil finds the state by stateOrder and
 * the first hit with a matching hitOrder that has a Shot. It then takes the DamagePermill of the
 * first shot sub-hit whose Order equals subHitOrder and that has an Attack. AddContents runs this
 * lookup on flyweight and prevflyweight. It skips the row when the current lookup fails and
 * otherwise places the value in the first or second text, depending on whether it differs from the
 * previous raw value.
 */
using ClientLogic.Table.NFlyweight.NBattle.NSkill;
using ClientLogic.Table.NFlyweight.NLanguage;
using System.Text;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using NGameObject.NControl.NSkillPopup;
using Swift.Infra.Basis;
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
                    class ShotHitCalculateAttackDamagePermill : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "ShotHitCalculateAttackDamagePermill"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            // rate stays null when the lookup fails. The early return below keeps
                            // rate.RawValue from being read in that case.
                            Permill rate = null;

                            bool valid = GetShotHitCalculateAttackDamagePermil(flyweight, stateOrder, hitOrder, subHitOrder, out rate);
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

                            // The raw value is divided by 1000 and later rounded to one decimal.
                            // For example, 1234 gives 1.234, then 1.2, then the text "1.2%".
                            float fRate = rate.RawValue / 1000f;

                            Permill prevValue;
                            // A null prevflyweight, or one without a matching sub-hit, makes this
                            // call return false, and the value is shown as unchanged.
                            valid = GetShotHitCalculateAttackDamagePermil(prevflyweight, stateOrder, hitOrder, subHitOrder, out prevValue);
                            if (valid == false)
                            {
                                text.Append(System.Math.Round(fRate, 1) + "%");

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // The comparison uses raw values, not the rounded text. So 1234
                            // against 1236 goes to nextText even though both display as 1.2%.
                            if (rate.RawValue == prevValue.RawValue)
                            {
                                text.Append(System.Math.Round(fRate, 1) + "%");

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // A changed value leaves text with only the label and carries the
                            // formatted percentage in nextText.
                            nextText.Append(System.Math.Round(fRate, 1) + "%");

                            listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                        }

                        /// <summary>
                        /// Returns true only after assigning the DamagePermill of a matching
                        /// sub-hit. Any other path returns false with damagePermmil left null.
                        /// </summary>
                        bool GetShotHitCalculateAttackDamagePermil(Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, int subHitOrder, out Permill damagePermmil)
                        {
                            damagePermmil = null;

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
                            // same Order can overwrite a result found in an earlier one.
                            foreach (Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement state in flyweight.Logic.Active.State)
                            {
                                if (state.Order != stateOrder)
                                {
                                    continue;
                                }

                                foreach (Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.HitElement hit in state.Result.Hit)
                                {
                                    if (hit.Order != hitOrder)
                                    {
                                        continue;
                                    }

                                    // Hits without a Shot are passed over, so the first hit with a
                                    // matching Order that has a Shot supplies the result.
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

                            foreach (Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.HitElement hit in result.Hit)
                            {
                                // Unlike the minimum-damage lookup, no summing is done: the first
                                // sub-hit with a matching Order that has an Attack decides the
                                // value.
                                if (subHitOrder != hit.Order)
                                {
                                    continue;
                                }

                                if (hit.Calculate.Attack == null)
                                {
                                    continue;
                                }

                                damagePermmil = hit.Calculate.Attack.DamagePermill;
                                return true;
                            }

                            // Reached when no sub-hit with the requested Order carries an Attack.
                            return false;
                        }
                    }
                }
            }
        }
    }
}
