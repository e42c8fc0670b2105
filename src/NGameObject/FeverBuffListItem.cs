/*
 * List row for one fever buff entry. It holds a sort icon, normal and max descriptions, and three
 * state objects for the provided, buy and lock views. It also holds a buy button with its
 * animation, and the money and level labels. Flyweight keeps the table row the item stands for.
 * The class has no logic, so other code sets every field and chooses which state object is shown.
 */
using UnityEngine;
using Flyweight = Logic.NTable.NFlyweight.NBattle.FeverBuff.Flyweight;

namespace NGameObject
{
    namespace NControl
    {
        namespace NFeverBuff
        {
            public class FeverBuffListItem : UIBase.NObject.NList.UIListItem
            {
                public UIBase.NComponent.CUISprite sortIcon;
                public UIBase.NComponent.CUIText NormalDescription;
                public UIBase.NComponent.CUIText MaxDescription;

                public bool isBuy;

                public GameObject ProvideState;
                public GameObject BuyState;
                public GameObject LockState;
                public UIBase.NComponent.CUIButton BtnBuy;
                public UIBase.NComponent.CUISpriteAnim buttonBuyAnimation;
                public UIBase.NComponent.CUIText BuyStateMoneyText;
                public UIBase.NComponent.CUIText LockStateMoneyText;
                public UIBase.NComponent.CUIText LockStateLevelText;

                public Flyweight Flyweight { get; set; }
            }
        }
    }
}
