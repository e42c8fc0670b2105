/*
 * Adds one skill popup row showing a hit's heal Health value and compares it with the same state
 * and hit of a previous skill. GetHealth reads Heal.Health from the first matching hit in each
 * state whose order matches. AddContents calls it for the current skill and keeps the result in
 * health, then calls it for prevflyweight and keeps that result in curHealth. The number goes
 * after the label in the base text when there is no previous value or both values agree, and alone
 * into the difference text otherwise.
 */
using ClientLogic.Table.NFlyweight.NLanguage;

using Logic.NTable.NFlyweight.NBattle.NSkill;

using NGameObject.NControl.NSkillPopup;

using System;
using System.Text;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    class HitCalculateHealHealth : IDescription
    {
        public HitCalculateHealHealth()
        {
        }

        public string Type
        {
            get 
            {
                return "HitCalculateHealHealth";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight,
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            int health = 0;
            bool getResult = GetHealth(flyweight, stateOrder, hitOrder, out health);
            // No row is added when the skill has no active data or the matching hit has no heal
            // data.
            if (false == getResult) return;

            string descriptionDefaultString = Language.Static.Instance.GetMessage(languageCode);

            ListItem listItemInfo = new ListItem();
            var listItem = listView.Add(listItemInfo, false);
            DescriptionListItem descriptionListItem = listItem as DescriptionListItem;

            StringBuilder baseDescriptionString = new StringBuilder();
            StringBuilder differenceDescriptionString = new StringBuilder();

            baseDescriptionString.Append(descriptionDefaultString);

            int curHealth = 0;
            // Despite its name, curHealth holds the previous skill's value; health holds the
            // current one.
            getResult = GetHealth(prevflyweight, stateOrder, hitOrder, out curHealth);

            if (false == getResult)
            {
                baseDescriptionString.Append(health.ToString());
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            if (health == curHealth)
            {
                baseDescriptionString.Append(health.ToString());
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            // The values differ, so 300 against a previous 250 leaves only the label in the base
            // text and puts "300" in the difference text.
            differenceDescriptionString.Append(health.ToString());
            descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
        }

        private bool GetHealth(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight,
            int stateOrder, int hitOrder, out int health)
        {
            health = 0;

            if (null == flyweight) return false;
            if (flyweight.Logic.Active.Null) return false;

            foreach (var stateElementIterator in flyweight.Logic.Active.State)
            {
                if (stateOrder != stateElementIterator.Order) continue;

                foreach (var hitElementIterator in stateElementIterator.Result.Hit)
                {
                    if (hitOrder != hitElementIterator.Order) continue;

                    // Missing heal data on the first matching hit fails the whole lookup instead
                    // of trying another hit with the same order.
                    if (null == hitElementIterator.Calculate.Heal) return false;
                    health = hitElementIterator.Calculate.Heal.Health;
                    break;
                }
            }

            // If nothing matched, this still returns true with 0, so the row shows 0.
            return true;
        }
    }
}
