/*
 * Shows a sell confirmation for one item or for the items selected on the item shop's sell page,
 * then closes itself after the sell effect animation finishes. Open takes the flyweight and count
 * either from the itemFlyweight field with a count of 1, or from the sell page's selection list.
 * It closes at once if the selection is empty, cannot be read or has no flyweight. It builds the
 * item name from a language message and shows either the sell page's SellMetho value or the price
 * field. LateUpdate watches EffectStart and EffectAnim, then calls Close to unload the popup and
 * clear the field reference.
 */
using UnityEngine;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIBase.NComponent;
using NGameObject.NObject;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameObject.NObject.NField;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using ClientLogic.Table.NFlyweight.NItem;

namespace NGameObject.NControl
{
    public class SellItemInfo : IControl
    {
        public enum SellType 
        {
            Singular,
            plural
        }

        #region Member/Nested
        public CUIText ItemName;
        public CUIText Price;
        public CUIButton Btn_Confirm;
        public CUIButton Btn_Cancel;
        public CUIButton Btn_Close;
        public CUIItemIcon ItemIcon;

        public string SoundPath;
        //Item Sell effect
        public string EffectName;
        public CUIPackedSprite EffectAnim;
        public bool EffectStart;
        bool EffectAnimating;
        #endregion
        #region Method
        public SellType sellType { get; set; }
        public override void SetBackButton() 
		{
			StackBackButton.Push(Btn_Cancel);

		}
        public void Open(SellType sellType)
        {
            Enable(true);
            this.sellType = sellType;
            var vItemShop = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            BinaryFlyweight flyweight = null;
            int count = 0;
            if (sellType == NGameObject.NControl.SellItemInfo.SellType.Singular)
            {
                // Singular mode relies on the caller having set itemFlyweight and price before
                // calling Open.
                flyweight = itemFlyweight;
                count = 1;
            }
            else
            {
                if (vItemShop.PageSell.SelectList.ItemList.Count == 0)
                {
                    Close();
                    return;
                }
                // Any exception while reading the first selected item closes the popup instead of
                // propagating.
                try
                {
                    flyweight = vItemShop.PageSell.SelectList.ItemList.List[0].Base.Flyweight;
                    count = vItemShop.PageSell.SelectList.Count;
                }
                catch (System.Exception)
                {
                    Close();
                    return;
                }
            }

            if (flyweight == null)
            {
                Close();
                return;
            }

            var vItemBinary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            string itemName = Language.Static.Instance.GetMessage(vItemBinary.Language);
            // count - 1 is passed as the second format argument, so selling three items formats
            // the name with 2, the number of items beyond the first.
            if (1 < count)
            {
                string str = Language.Static.Instance.GetMessage("ItemShop_SellItemInfo_ItemName_Count");
                string jointStr = string.Format(str, itemName, count - 1);
                ItemName.SetText(jointStr);
                Price.SetText(vItemShop.PageSell.SellMetho);
                ItemIcon.SetSprite(vItemBinary.IconName);
            }
            else
            {
                string str = Language.Static.Instance.GetMessage("ItemShop_SellItemInfo_ItemName");
                string jointStr = string.Format(str, itemName);
                ItemName.SetText(jointStr);
                ItemIcon.SetSprite(vItemBinary.IconName);

                // With a single item in plural mode, the price still comes from the sell page
                // rather than from the price field.
                if (sellType == SellType.plural)
                {
                    Price.SetText(vItemShop.PageSell.SellMetho);
                }
                else
                {
                    Price.SetText(price);
                }
            }
        }

        /// <summary>
        /// Set by the caller; of these fields, Open reads only itemFlyweight and price.
        /// </summary>
        public ushort index;
		public int shopFlyIndex;
        public BinaryFlyweight itemFlyweight;
        public ulong itemNo;
        public int stackCount;
        public int price;

		public void Close()
		{
			Field it_field = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.SellItemInfo>.Unload(it_field.SellItemInfo);
			it_field.SellItemInfo = null;
        }
        #endregion

        #region Unit Life Cycle
        /// <summary>
        /// The effect counts as done only after it has been seen animating and then stops. Frames
        /// before the animation begins are ignored rather than closing the popup at once.
        /// </summary>
        private void LateUpdate()
        {
            if (!EffectStart)
                return;

            if (EffectAnim.Sprite.IsAnimating())
            {
                EffectAnimating = true;
                return;
            }

            if (!EffectAnimating)
                return;

            EffectStart = false;
            EffectAnimating = false;
            Close();
        }
        #endregion
    }
}
