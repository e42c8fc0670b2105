/*
 * Adds a description row for the duration of the buff on one sub-hit of a skill's shot, converted
 * from milliseconds to seconds. GetShotHitCalculateBuffTimeLength finds the state by stateOrder
 * and the first hit with a matching hitOrder that has a Shot. It then reads TimeLength from the
 * first shot sub-hit whose Order equals subHitOrder and that has a Buff. AddContents formats the
 * value as seconds followed by the localized unit, and runs the same lookup on prevflyweight. The
 * time text lands in the first text when there is nothing to compare or the raw milliseconds
 * match, and in the second text when they differ.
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
                    class ShotHitCalculateBuffTimeLength : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "ShotHitCalculateBuffTimeLength"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            int timeLength = 0;

                            bool valid = GetShotHitCalculateBuffTimeLength(flyweight, stateOrder, hitOrder, subHitOrder, out timeLength);
                            if (valid == false)
                            {
                                return;
                            }

                            // The unit text comes from the fixed key "SkillDesc.Second" and is
                            // appended right after the number.
                            string units = Language.Static.Instance.GetMessage("SkillDesc.Second");

                            // Milliseconds become seconds: 1500 gives 1.5, so timeText reads 1.5
                            // followed by the unit text.
                            float seconds = timeLength * 1f / 1000f;

                            StringBuilder timeText = new StringBuilder();
                            timeText.Append(seconds);
                            timeText.Append(units);

                            string message = Language.Static.Instance.GetMessage(languageCode);

                            ListItem listItem = new ListItem();
                            DescriptionListItem listItemDesc = listView.Add(listItem, false) as DescriptionListItem;

                            StringBuilder text = new StringBuilder();
                            StringBuilder nextText = new StringBuilder();

                            text.Append(message);

                            int prevTimeLength = 0;
                            // A null prevflyweight or a failed lookup returns false here, and the
                            // duration is shown as unchanged.
                            valid = GetShotHitCalculateBuffTimeLength(prevflyweight, stateOrder, hitOrder, subHitOrder, out prevTimeLength);
                            if (valid == false)
                            {
                                text.Append(timeText);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // The comparison uses raw milliseconds, for example 1500 against 1500,
                            // rather than the formatted text.
                            if (timeLength == prevTimeLength)
                            {
                                text.Append(timeText);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // A changed duration leaves only the label in text and moves timeText
                            // into nextText.
                            nextText.Append(timeText);

                            listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                        }

                        /// <summary>
                        /// Returns true once a shot result is found, even when no matching sub-hit
                        /// has a Buff. In that case timeLength stays 0 and the row shows 0 followed
                        /// by the unit.
                        /// </summary>
                        bool GetShotHitCalculateBuffTimeLength(Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, int subHitOrder, out int timeLength)
                        {
                            timeLength = 0;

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
                            // same Order can replace the result found earlier.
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
                                    // matching Order that has a Shot is used.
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
                                if (subHitOrder != hit.Order)
                                {
                                    continue;
                                }

                                // Sub-hits without a Buff are passed over. The first matching
                                // sub-hit that has a Buff supplies the duration.
                                if (hit.Calculate.Buff == null)
                                {
                                    continue;
                                }

                                timeLength = hit.Calculate.Buff.TimeLength;

                                break;
                            }

                            return true;
                        }

                    }

                }
            }
        }
    }
}
