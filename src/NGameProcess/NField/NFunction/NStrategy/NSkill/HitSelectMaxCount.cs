/*
 * Adds one skill popup row showing a hit's Select.MaxCount and compares it with the same state and
 * hit of a previous skill. GetHitSelectMaxCount reads MaxCount from the first hit with a matching
 * order in each matching state. AddContents calls it for the current skill and then for
 * prevflyweight. The count follows the localized label in the base text when there is no previous
 * value or the count is equal, and stands alone in the difference text when it changed.
 */
using System.Text;

using ClientLogic.Table.NFlyweight.NLanguage;

using UIBase.NComponent;
using UIBase.NComponent.NList;
using NGameObject.NControl.NSkillPopup;
using Logic.NTable.NFlyweight.NBattle.NSkill;

using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    class HitSelectMaxCount : IDescription
    {
        public HitSelectMaxCount()
        {
        }
        
        public string Type
        {
            get 
            {
                return "HitSelectMaxCount";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, 
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            int curMaxCount = 0;
            bool getResult = GetHitSelectMaxCount(flyweight, stateOrder, hitOrder, out curMaxCount);
            // Only a null flyweight or missing active data stops the row; a skill with no matching
            // hit shows 0.
            if (false == getResult) return;

            string descriptionDefaultString = Language.Static.Instance.GetMessage(languageCode);

            ListItem listItemInfo = new ListItem();
            var listItem = listView.Add(listItemInfo, false);
            DescriptionListItem descriptionListItem = listItem as DescriptionListItem;

            StringBuilder baseDescriptionString = new StringBuilder();
            StringBuilder differenceDescriptionString = new StringBuilder();

            baseDescriptionString.Append(descriptionDefaultString);

            int prevMaxCount = 0;
            getResult = GetHitSelectMaxCount(prevflyweight, stateOrder, hitOrder, out prevMaxCount);

            // When there is no previous value, for instance from a null prevflyweight, the count
            // is shown as unchanged.
            if (false == getResult)
            {
                baseDescriptionString.Append(curMaxCount.ToString());
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            if (curMaxCount == prevMaxCount)
            {
                baseDescriptionString.Append(curMaxCount.ToString());
                descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
                return; 
            }

            // A change, such as 3 against a previous 2, leaves the label alone in the base text
            // and puts "3" in the difference text.
            differenceDescriptionString.Append(curMaxCount.ToString());
            descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
        }

        private bool GetHitSelectMaxCount(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, out int maxCount)
        {
            maxCount = 0;

            if (null == flyweight) return false;
            if (flyweight.Logic.Active.Null) return false;

            foreach (var stateElementIterator in flyweight.Logic.Active.State)
            {
                if (stateOrder != stateElementIterator.Order) continue;

                foreach (var hitElementIterator in stateElementIterator.Result.Hit)
                {
                    if (hitOrder != hitElementIterator.Order) continue;

                    // Hits are not filtered by any calculate data here. The first hit with a
                    // matching order supplies the count, and a later state with the same order can
                    // replace it.
                    maxCount = hitElementIterator.Select.MaxCount;
                    break;
                }
            }

            return true;
        }
    }
}
