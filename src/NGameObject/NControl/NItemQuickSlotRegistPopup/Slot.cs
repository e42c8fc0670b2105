using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;
using Item = Logic.NTable.NFlyweight.NItem.Item;

namespace NGameObject.NControl.NItemQuickSlotRegistPopup
{
    /// <summary>
    /// One quick slot of the regist popup: the registered item's icon, the regist and unregist
    /// buttons and the highlight shown when the item may go here.
    /// </summary>
    public class Slot : MonoBehaviour
    {
        public byte Offset;
        // Quick slot places this slot accepts.
        public List<Item.EQuickSlotPlace> Conditions;

        public CUISprite SpriteItem;
        public CUISprite SpriteX;
        public CUIButton BtnRegist;
        public CUIButton BtnUnregist;
        public GameObject Effect;

        public void ShowEffect(bool show)
        {
            Effect.SetActive(show);
        }

        /// <summary>
        /// An item is registered: its icon is shown.
        /// </summary>
        public void ChangeUnregistType(string iconName)
        {
            SpriteItem.SetSprite(iconName);
        }

        /// <summary>
        /// The slot is empty: the blank icon is shown.
        /// </summary>
        public void ChangeRegistType()
        {
            SpriteItem.SetSprite("blank64");
        }
    }
}
