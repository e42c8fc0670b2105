using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NTransactionSet.NItemShop
{
    /// <summary>
    /// One product row of a shop list: icon, grade, name, required level, stack count, price in
    /// gold, event coins or dojo points, the ability it gives and the info buttons. The shop code
    /// fills every widget; the row only keeps what its buttons hand on.
    /// </summary>
    public class Item : UIBase.NObject.NList.UIListItem
    {
        public CUIItemIcon ItemIcon;
        public CUISprite ItemGrade;
        public CUIText Name;
        public CUIText LevelLavel;
        public CUIText Level;
        public CUIText ItemStackCount;
        public CUIText Price;
        public UISprite PriceIcon;
        public UISprite PriceIconMureung;
        public List<CUIItemIcon> CoinIcons;
        public List<CUIText> CoinPrices;
        public CUIText AbilitySingle;
        public CUISprite AbilitySingleIcon;
        public GameObject AbilityDouble;
        public List<CUISprite> AbilityDoubleIconList;
        public List<CUIText> AbilityDoubleTextList;
        public CUIButton BtnItemInfo;
        public CUIButton Btn_Info;
        public CUIButton Btn_Select;
        public CUIText BtnText;
        public GameObject SoldOut;
        public GameObject Timer;

        /// <summary>
        /// Slot of the product in its shop table.
        /// </summary>
        public ushort Index;
        public int StackCount;
        public int OriginMetho;

        public void SetName(string name)
        {
            Name.SetText(name);
        }
    }
}
