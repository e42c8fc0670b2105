namespace NGameObject.NControl
{
    using UIBase.NComponent;
    using UnityEngine;

    /// <summary>
    /// The end of an elite dungeon: clear or fail, the times, the player's role and the items won.
    /// </summary>
    public class EliteDungeonClear : IControl
    {
        public GameObject Clear;
        public GameObject Fail;
        public CUIText KeepTimeText;
        public CUIText ClearTimeText;
        // One mark per role; the player's is shown.
        public GameObject[] RoleMarks;
        // The items won, up to four.
        public CUISprite[] ItemIcons;

        public override void SetBackButton()
        {
        }

        /// <summary>
        /// A fail reason other than 0 shows the fail. An item index without an item leaves its
        /// icon hidden.
        /// </summary>
        public void Open(uint keepSecond, uint clearSecond, uint role, int itemIndex0, int itemIndex1, int itemIndex2, int itemIndex3, uint failReason)
        {
            this.Enable();
            this.Clear.SetActive(0 == failReason);
            this.Fail.SetActive(0 != failReason);
            this.KeepTimeText.SetText(FormatTime(keepSecond));
            this.ClearTimeText.SetText(FormatTime(clearSecond));
            for (int i = 0; i < this.RoleMarks.Length; i++)
            {
                this.RoleMarks[i].SetActive(i == role);
            }

            int[] itemIndexes = { itemIndex0, itemIndex1, itemIndex2, itemIndex3 };
            for (int i = 0; i < this.ItemIcons.Length; i++)
            {
                var logicItem = (i < itemIndexes.Length) ? Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndexes[i]) : null;
                var item = (null == logicItem) ? null : logicItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                this.ItemIcons[i].gameObject.SetActive(null != item);
                if (null != item)
                {
                    this.ItemIcons[i].SetSpriteCustomSize(item.IconName, 2);
                }
            }
        }

        // Minutes and seconds, e.g. 125 gives "02:05".
        private static string FormatTime(uint seconds)
        {
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }
    }
}
