/*
 * Adds one row that pairs a localized label with the flyweight's level number. A fixed next-level
 * label replaces languageCode when baseDesc is set.
 */
using ClientLogic.Table.NFlyweight.NBattle.NSkill;
using ClientLogic.Table.NFlyweight.NLanguage;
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
                    class SkillLevel : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "SkillLevel"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            // When baseDesc is true the passed languageCode is ignored and the key
                            // "SkillDesc.NextLevel" is used instead.
                            if (baseDesc)
                            {
                                languageCode = "SkillDesc.NextLevel";
                            }

                            string message = Language.Static.Instance.GetMessage(languageCode);

                            ListItem listItem = new ListItem();
                            DescriptionListItem listItemDesc = listView.Add(listItem, false) as DescriptionListItem;

                            // No comparison with prevflyweight is made, so a row is always added.
                            // A level of 5 is shown as "5" through SetSkillLevelContents.
                            listItemDesc.SetSkillLevelContents(listItem, message, flyweight.Logic.Level.ToString());
                        }
                    }

                }
            }
        }
    }
}
