/*
 * Adds a description row for a skill's individual teleport cooldown, converted from milliseconds
 * to seconds with a localized unit. AddContents skips the row when the flyweight has no teleport
 * data. It formats the current cooldown and compares it in seconds with prevflyweight's cooldown.
 * The time text stays in the first text when there is nothing to compare or the values match, and
 * moves to the second text when they differ.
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
                    class TeleportCooltimeIndividualTimeLength : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "TeleportCooltimeIndividualTimeLength"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            // A skill without teleport data returns before listView.Add, so no row
                            // appears.
                            if (flyweight.Logic.Teleport.Null)
                            {
                                return;
                            }

                            string message = Language.Static.Instance.GetMessage(languageCode);

                            ListItem listItem = new ListItem();
                            DescriptionListItem listItemDesc = listView.Add(listItem, false) as DescriptionListItem;

                            StringBuilder text = new StringBuilder();
                            StringBuilder nextText = new StringBuilder();

                            text.Append(message);

                            // The unit comes from the fixed key "SkillDesc.Second" and follows the
                            // number directly.
                            string units = Language.Static.Instance.GetMessage("SkillDesc.Second");

                            // Milliseconds become seconds: an IndividualTimeLength of 2500 gives
                            // 2.5.
                            float seconds = flyweight.Logic.Teleport.Cooltime.IndividualTimeLength * 1f / 1000f;

                            StringBuilder timeText = new StringBuilder();
                            timeText.Append(seconds);
                            timeText.Append(units);

                            // With no previous flyweight, the cooldown is shown as an unchanged
                            // value.
                            if (prevflyweight == null)
                            {
                                text.Append(timeText);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // The previous cooldown goes through the same conversion. The
                            // comparison is between the two converted float values.
                            float prevSeconds = prevflyweight.Logic.Teleport.Cooltime.IndividualTimeLength * 1f / 1000f;
                            if (seconds == prevSeconds)
                            {
                                text.Append(timeText);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // A changed cooldown leaves only the label in text and puts the time
                            // text in nextText.
                            nextText.Append(timeText);

                            listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                        }
                    }
                }
            }
        }
    }
}
