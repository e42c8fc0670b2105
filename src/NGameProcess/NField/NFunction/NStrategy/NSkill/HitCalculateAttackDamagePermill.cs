/*
 * Adds one skill popup row showing a hit's attack damage per-mill value as percentage text with
 * one decimal, and compares it with the same state and hit of a previous skill.
 * GetHitCalculateAttackDamagePermil returns the DamagePermill of the first matching hit.
 * AddContents calls it for the current skill and then for prevflyweight. The number joins the
 * localized label in the base text when there is no previous value or the raw values match;
 * otherwise it goes alone into the difference text.
 */
using ClientLogic.Table.NFlyweight.NLanguage;

using Logic.NTable.NFlyweight.NBattle.NSkill;

using NGameObject.NControl.NSkillPopup;

using Swift.Infra.Basis;

using System.Text;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    class HitCalculateAttackDamagePermill : IDescription
    {
        public HitCalculateAttackDamagePermill()
        {
        }

        public string Type
        {
            get 
            {
                return "HitCalculateAttackDamagePermill";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, 
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            Permill damagePermmil;
            bool getResult = GetHitCalculateAttackDamagePermil(flyweight, stateOrder, hitOrder, out damagePermmil);
            // No row is added when the current skill has no matching hit with attack data.
            if (false == getResult) return;

            string descriptionDefaultString = Language.Static.Instance.GetMessage(languageCode);

            ListItem listItemInfo = new ListItem();
            var listItem = listView.Add(listItemInfo, false);
            DescriptionListItem descriptionListItem = listItem as DescriptionListItem;

            StringBuilder baseDescriptionString = new StringBuilder();
            StringBuilder differenceDescriptionString = new StringBuilder();

            baseDescriptionString.Append(descriptionDefaultString); // 더할 문장이 이곳으로..

            // The raw value is divided by 1000 and then rounded to one decimal when appended; a
            // raw value of 12345 gives 12.345 and then the text "12.3%".
            float desc = (float)damagePermmil.RawValue / 1000;

            Permill prevDamagePermmil;
            getResult = GetHitCalculateAttackDamagePermil(prevflyweight, stateOrder, hitOrder, out prevDamagePermmil);

            if (false == getResult)
            {
                baseDescriptionString.Append(System.Math.Round(desc, 1) + "%");
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            // The comparison uses the raw values, not the rounded text, so raw values of 12340 and
            // 12345 still put the number in the difference text even though both show as 12.3%.
            if (damagePermmil.RawValue == prevDamagePermmil.RawValue)
            {
                baseDescriptionString.Append(System.Math.Round(desc, 1) + "%");
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            differenceDescriptionString.Append(System.Math.Round(desc, 1) + "%");
            descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
        }

        /// <summary>
        /// Stops at the first hit in a matching state whose order matches and that has attack data;
        /// later states and hits are not read. Returns false when nothing matches, so damagePermmil
        /// should only be used after a true result.
        /// </summary>
        private bool GetHitCalculateAttackDamagePermil(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, 
            int stateOrder, int hitOrder, out Permill damagePermmil)
        {
            damagePermmil = null;

            if (null == flyweight) return false;
            if (flyweight.Logic.Active.Null) return false;

            foreach (var stateElementIterator in flyweight.Logic.Active.State)
            {
                if (stateOrder != stateElementIterator.Order) continue;

                foreach (var hitElementIterator in stateElementIterator.Result.Hit)
                {
                    if (hitOrder != hitElementIterator.Order) continue;
                    if (null == hitElementIterator.Calculate.Attack) continue;

                    damagePermmil = hitElementIterator.Calculate.Attack.DamagePermill;
                    return true;
                } 
            }

            return false;
        }
    }
}
