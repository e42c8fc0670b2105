/*
 * Adds one skill popup row showing a hit's minimum attack damage and compares it with the same
 * state and hit of a previous skill. GetHitCalculateAttackDamageMinimum walks the skill's active
 * states and hits, matching on the state and hit orders. AddContents calls it first for the
 * current skill and then for the previous one. The localized label always goes into the base text.
 * The number joins the base text when there is no previous value or the value is unchanged, and
 * goes into the difference text when it changed.
 */
using ClientLogic.Table.NFlyweight.NLanguage;

using Logic.NTable.NFlyweight.NBattle.NSkill;

using NGameObject.NControl.NSkillPopup;

using System.Text;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    class HitCalculateAttackDamageMinimum : IDescription
    {
        public HitCalculateAttackDamageMinimum()
        {
        }

        public string Type
        {
            get 
            {
                return "HitCalculateAttackDamageMinimum";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, 
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            int curDamageMinimum = 0;
            // If the current skill has no active data, no row is added and the list is left
            // untouched.
            bool getResult = GetHitCalculateAttackDamageMinimum(flyweight, stateOrder, hitOrder, out curDamageMinimum);
            if (false == getResult) return;

            string descriptionDefaultString = Language.Static.Instance.GetMessage(languageCode);

            ListItem listItemInfo = new ListItem();
            // The row is added before the previous skill is read, so a row exists whenever the
            // current value was found, even if prevflyweight is null.
            var listItem = listView.Add(listItemInfo, false);
            DescriptionListItem descriptionListItem = listItem as DescriptionListItem;

            StringBuilder baseDescriptionString = new StringBuilder();
            StringBuilder differenceDescriptionString = new StringBuilder();

            baseDescriptionString.Append(descriptionDefaultString);

            int prevDamageMinimum = 0;
            getResult = GetHitCalculateAttackDamageMinimum(prevflyweight, stateOrder, hitOrder, out prevDamageMinimum);

            // A false result here, from a null prevflyweight or missing active data, is treated
            // like a first level: the value is shown in the base text and the difference text
            // stays empty.
            if (false == getResult)
            {
                baseDescriptionString.Append(curDamageMinimum.ToString());
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            if (curDamageMinimum == prevDamageMinimum)
            {
                baseDescriptionString.Append(curDamageMinimum.ToString());
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            // The value changed, so only the label stays in the base text and the new number goes
            // alone into the difference text; for example, 120 against a previous 100 puts "120"
            // in the difference text.
            differenceDescriptionString.Append(curDamageMinimum.ToString());
            descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
        }

        /// <summary>
        /// Adds up the DamageMinimum of every hit whose order matches, across every state whose
        /// order matches, and skips hits that have no attack data; two matching hits of 40 and 60
        /// give 100. Returns true whenever the active data exists, even if nothing matched, in
        /// which case the sum stays 0.
        /// </summary>
        private bool GetHitCalculateAttackDamageMinimum(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, out int sumDamageMinimum)
        {
            sumDamageMinimum = 0;

            if (null == flyweight) return false;
            if (flyweight.Logic.Active.Null) return false;

            foreach (var stateElementIterator in flyweight.Logic.Active.State)
            {
                if (stateOrder != stateElementIterator.Order) continue;

                foreach (var hitElementIterator in stateElementIterator.Result.Hit)
                {
                    if (hitOrder != hitElementIterator.Order) continue;
                    if (null == hitElementIterator.Calculate.Attack) continue;

                    sumDamageMinimum += hitElementIterator.Calculate.Attack.DamageMinimum;
                } 
            }

            return true;
        }
    }
}
