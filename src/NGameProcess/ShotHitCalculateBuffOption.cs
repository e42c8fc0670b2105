/*
 * Finds the Option of the buff attached to one sub-hit of a skill's shot, for the current and
 * previous flyweights. It then leaves the building of rows to CommonOption.BuildDescription.
 * GetOption searches State by stateOrder and that state's hits by hitOrder for a hit carrying a
 * Shot. It then takes the first shot sub-hit whose Order equals subHitOrder and reads the Option
 * of the first process element of that sub-hit's buff flyweight. AddContents stops when the
 * current option is missing and otherwise passes both options with languageCode.
 */
using ClientLogic.Table.NFlyweight.NBattle.NSkill;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NComponent;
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
                    class ShotHitCalculateBuffOption : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "ShotHitCalculateBuffOption"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            // Without a current option nothing is built, even if the previous
                            // flyweight has one.
                            Logic.NTable.NSubFlyweight.Option option = GetOption(flyweight, stateOrder, hitOrder, subHitOrder);
                            if (option == null)
                            {
                                return;
                            }

                            // prevOption is null for a null prevflyweight or a failed lookup. It
                            // is passed on as it is.
                            Logic.NTable.NSubFlyweight.Option prevOption = GetOption(prevflyweight, stateOrder, hitOrder, subHitOrder);

                            // Unlike the other strategies here, this one creates no list item
                            // itself; any rows come from CommonOption.BuildDescription.
                            CommonOption.BuildDescription(listView, prevOption, option, languageCode);
                        }

                        Logic.NTable.NSubFlyweight.Option GetOption(Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, int subHitOrder)
                        {
                            if (flyweight == null)
                            {
                                return null;
                            }

                            if (flyweight.Logic.Active.Null)
                            {
                                return null;
                            }

                            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight result = null;

                            // The break inside leaves only the hit loop. A later state with the
                            // same Order can overwrite the result found earlier.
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
                                return null;
                            }

                            Logic.NTable.NSubFlyweight.Option option = null;

                            foreach (Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.HitElement hit in result.Hit)
                            {
                                // Only the first sub-hit with a matching Order is used, because
                                // the loop body always ends in a return or a break.
                                if (subHitOrder != hit.Order)
                                {
                                    continue;
                                }

                                // A matching sub-hit with no Buff, or a Buff without a flyweight,
                                // makes the lookup fail with null.
                                if (hit.Calculate.Buff == null)
                                {
                                    return null;
                                }

                                if (hit.Calculate.Buff.Flyweight == null)
                                {
                                    return null;
                                }

                                // 버프는 Option을 하나만 가지고 있도록 관리한다.
                                foreach (Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight.Process v in hit.Calculate.Buff.Flyweight.ProcesssElements)
                                {
                                    // Only the first process element's Option is read; any further
                                    // elements are ignored.
                                    option = v.Option;
                                    break;
                                }

                                // If ProcesssElements was empty, option is still null here and the
                                // method returns null.
                                break;
                            }

                            if (option == null)
                            {
                                return null;
                            }
                            return option;
                        }
                    }

                }
            }
        }
    }
}
