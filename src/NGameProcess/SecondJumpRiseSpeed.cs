/*
 * Builds one description row for the second-jump rise speed of a skill flyweight and compares it
 * with an earlier flyweight. AddContents fetches the label text for languageCode and creates a
 * list item. The row then takes one of two layouts. If there is nothing to compare against, or the
 * speed is unchanged, the first text holds the label plus the speed and the second text is empty.
 * If the speed differs from prevflyweight's, the first text holds only the label and the speed
 * goes into the second text. No row is added when the flyweight has no second-jump data.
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
                    class SecondJumpRiseSpeed : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "SecondJumpRiseSpeed"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            // Returning here, before listView.Add, means a skill without
                            // second-jump data adds no row at all.
                            if (flyweight.Logic.SecondJump.Null)
                            {
                                return;
                            }

                            string message = Language.Static.Instance.GetMessage(languageCode);

                            ListItem listItem = new ListItem();
                            DescriptionListItem listItemDesc = listView.Add(listItem, false) as DescriptionListItem;

                            StringBuilder text = new StringBuilder();
                            StringBuilder nextText = new StringBuilder();

                            text.Append(message);
                            
                            // With no flyweight to compare against, the current speed is shown as
                            // an unchanged value.
                            if (prevflyweight == null)
                            {
                                text.Append(flyweight.Logic.SecondJump.Normal.RiseSpeed);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // A previous flyweight that has no second-jump entry is treated like a
                            // missing one, so the speed again appears as unchanged.
                            if (prevflyweight.Logic.SecondJump == null)
                            {
                                text.Append(flyweight.Logic.SecondJump.Normal.RiseSpeed);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // Equal speeds, for example 300 and 300, leave nextText empty so the
                            // row shows a single value.
                            if (flyweight.Logic.SecondJump.Normal.RiseSpeed == prevflyweight.Logic.SecondJump.Normal.RiseSpeed)
                            {
                                text.Append(flyweight.Logic.SecondJump.Normal.RiseSpeed);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // Only a changed speed reaches this point: text keeps just the label,
                            // and the new speed is passed to SetNormalContents as the second text.
                            nextText.Append(flyweight.Logic.SecondJump.Normal.RiseSpeed);

                            listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                        }
                    }
                }
            }
        }
    }
}
