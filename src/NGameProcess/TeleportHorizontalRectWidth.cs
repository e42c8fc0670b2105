/*
 * Adds a description row showing half the width of a skill's horizontal teleport rectangle. The
 * comparison with prevflyweight uses the full width. AddContents skips the row when the flyweight
 * has no teleport data. The halved value stays in the first text when there is no previous
 * flyweight or the widths match, and goes to the second text when they differ.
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
                    class TeleportHorizontalRectWidth : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "TeleportHorizontalRectWidth"; }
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

                            if (prevflyweight == null)
                            {
                                // Half the width is shown: a Width of 400 displays as 200.
                                text.Append(flyweight.Logic.Teleport.HorizontalRect.Width / 2);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // Equality is tested on the full Width, while the displayed value is
                            // Width / 2.
                            if (flyweight.Logic.Teleport.HorizontalRect.Width == prevflyweight.Logic.Teleport.HorizontalRect.Width)
                            {
                                text.Append(flyweight.Logic.Teleport.HorizontalRect.Width / 2);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // A changed width leaves only the label in text and puts the halved
                            // width in nextText.
                            nextText.Append(flyweight.Logic.Teleport.HorizontalRect.Width / 2);

                            listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                        }
                    }
                }
            }
        }
    }
}
