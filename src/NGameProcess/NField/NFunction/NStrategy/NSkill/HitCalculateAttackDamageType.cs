/*
 * Adds one skill popup row naming a hit's attack damage type in the player's language, and
 * compares it with the same state and hit of a previous skill. GetDamageTypeMessage reads the
 * DamageType string from the matching hit's attack data and makes a message key by joining
 * languageCode, a dot and the type. AddContents looks up the current skill first, then
 * prevflyweight. It puts the message after the label in the base text when there is no previous
 * message or the messages are equal, and otherwise alone in the difference text.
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
    class HitCalculateAttackDamageType : IDescription
    {
        public HitCalculateAttackDamageType()
        {
        }

        public string Type
        {
            get 
            {
                return "HitCalculateAttackDamageType";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, 
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            string curDamageTypeMessage;
            bool getResult = GetDamageTypeMessage(flyweight, languageCode, stateOrder, hitOrder, out curDamageTypeMessage);
            // The method also returns here when the matching hit has no attack data or an empty
            // type, so no row is added.
            if (false == getResult) return;

            string descriptionDefaultString = Language.Static.Instance.GetMessage(languageCode);

            ListItem listItemInfo = new ListItem();
            var listItem = listView.Add(listItemInfo, false);
            DescriptionListItem descriptionListItem = listItem as DescriptionListItem;

            StringBuilder baseDescriptionString = new StringBuilder();
            StringBuilder differenceDescriptionString = new StringBuilder();

            baseDescriptionString.Append(descriptionDefaultString);
            
            string prevDamageTypeMessage;
            getResult = GetDamageTypeMessage(prevflyweight, languageCode, stateOrder, hitOrder, out prevDamageTypeMessage);

            if (false == getResult)
            {
                baseDescriptionString.Append(curDamageTypeMessage);
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            // This compares the localized messages, not the raw types; both lookups use the same
            // languageCode, so equal types give equal messages.
            if (true == curDamageTypeMessage.Equals(prevDamageTypeMessage)) 
            {
                baseDescriptionString.Append(curDamageTypeMessage);
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return;
            }

            differenceDescriptionString.Append(curDamageTypeMessage);
            descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
        }

        /// <summary>
        /// Within a state whose order matches, the first hit whose order matches decides the
        /// result, and the inner loop then ends. The outer loop still visits later states, so
        /// another state with the same order can replace the type.
        /// </summary>
        public bool GetDamageTypeMessage(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight,
            string languageCode, int stateOrder, int hitOrder, out string damageTypeMessage)
        {
            damageTypeMessage = string.Empty;

            if (null == flyweight) return false;

            if (flyweight.Logic.Active.Null) return false;

            string damageType = string.Empty;

            foreach (Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement stateElementIterator in flyweight.Logic.Active.State)
            {
                if (stateOrder != stateElementIterator.Order) continue;

                foreach (Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.HitElement hitElementIterator in stateElementIterator.Result.Hit)
                {
                    if (hitOrder != hitElementIterator.Order) continue;

                    // Missing attack data returns false instead of skipping, so a later hit with
                    // the same order is never tried.
                    if (null == hitElementIterator.Calculate.Attack) return false;

                    damageType = hitElementIterator.Calculate.Attack.DamageType;
                    break;
                }
            }

            // An empty type counts as a failure, whether it comes from no match or from the table
            // itself, so no message is looked up for it.
            if (string.Empty == damageType)
            {
                return false;
            }

            // With languageCode "X" and type "Y" the key becomes "X.Y"; the same languageCode
            // alone is the label key in AddContents.
            StringBuilder makeKeyStringBuilder = new StringBuilder();

            makeKeyStringBuilder.Append(languageCode);
            makeKeyStringBuilder.Append(".");
            makeKeyStringBuilder.Append(damageType);

            damageTypeMessage = Language.Static.Instance.GetMessage(makeKeyStringBuilder.ToString());

            return true;
        }
    }
}
