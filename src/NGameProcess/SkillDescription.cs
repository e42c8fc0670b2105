/*
 * Drives the other description strategies for one skill, using the column lists of the description
 * set that skillCode finds. AddContents looks up the description set and the skill's binary entry.
 * It then walks the entry chain through nextFlyweight to the entry whose Level equals flyweight's
 * level, and takes that entry's pair as the flyweight to describe. When current is true, each
 * column of the current set is dispatched with a previous flyweight taken from the level entry's
 * prevFlyweight pair. Otherwise each column of the next set is dispatched with no previous
 * flyweight. Each column supplies its own strategy object, language code and orders.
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
                    class SkillDescription : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "SkillDescription"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            // Without a description set for skillCode, no rows are produced.
                            DescriptionSet.Flyweight descriptionSet = DescriptionSet.Static.Instance.Container.SearchCode(skillCode);
                            if (descriptionSet == null)
                            {
                                return;
                            }

                            // The chain walk below starts at the entry found for skillCode; a
                            // missing entry ends the call.
                            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight currentSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchCode(skillCode);
                            if (currentSkill == null)
                            {
                                return;
                            }

                            Skill.BinaryFlyweight level = null;
                            // The walk stops at the first entry whose Level equals
                            // flyweight.Logic.Level. For example, a flyweight at level 3 selects
                            // the chain entry with Level 3.
                            for (Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight iterator = currentSkill; iterator != null; iterator = iterator.nextFlyweight)
                            {
                                if (iterator.Level == flyweight.Logic.Level)
                                {
                                    // The pair of the matched entry, cast to
                                    // Skill.BinaryFlyweight, becomes the flyweight every column
                                    // describes. A cast that yields null ends the call below.
                                    level = iterator.pair as Skill.BinaryFlyweight;
                                    break;
                                }
                            }

                            if (level == null)
                            {
                                return;
                            }

                            // 현재 스킬의 설명을 호출한다
                            if (current)
                            {
                                // Each column's own language code, state, hit and sub-hit orders,
                                // element index and skill code replace the values this call
                                // received.
                                foreach (DescriptionSet.Flyweight.ColumnElement element in descriptionSet.Current.Column)
                                {
                                    Skill.BinaryFlyweight prev = null;

                                    // prevflyweight only decides whether a comparison happens. The
                                    // compared flyweight comes from the level entry's
                                    // prevFlyweight pair, described by the existing comment as one
                                    // level lower.
                                    if (prevflyweight != null)
                                    {
                                        // 한단계 낮은 레벨의 스킬을 매개변수로 받아온다
                                        prev = level.Logic.prevFlyweight.pair as Skill.BinaryFlyweight;
                                    }

                                    IDescription desc = element.Type.Value as IDescription;

                                    // Columns of the current set receive current as true and
                                    // baseDesc as false.
                                    desc.AddContents(listView, true, false, prev, level,
                                        element.LanguageCode.Value, element.StateOrder.Value, element.HitOrder.Value, element.SubHitOrder.Value, element.ElementIndex.Value, element.SkillCode.Value);
                                }

                                return;
                            }

                            // 다음 스킬의 설명을 호출한다
                            foreach (DescriptionSet.Flyweight.ColumnElement element in descriptionSet.Next.Column)
                            {
                                // Next-set columns get a null previous flyweight, so every
                                // strategy shows its value as unchanged, without a second text.
                                IDescription desc = element.Type.Value as IDescription;

                                desc.AddContents(listView, false, false, null, level,
                                    element.LanguageCode.Value, element.StateOrder.Value, element.HitOrder.Value, element.SubHitOrder.Value, element.ElementIndex.Value, element.SkillCode.Value);
                            }
                        }
                    }

                }
            }
        }
    }
}
