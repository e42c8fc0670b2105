/*
 * Fills one list row in the pet period extension popup with a pet item's name, level and icon. It
 * also attaches button handlers that carry the row's item to the info and slot actions.
 */
using UIBase.NObject.NList;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NPetPeriodExtensionPopup
{
    public class PetPeriodExtensionItem : UIListItem
    {
        public CUISprite AttachIcon;
        public CUIText TextPetName;
        public CUIText TextPetLevel;
        public CUIButton ItemInfoButton;
        public CUIButton SlotButton;
        public CUIText ItemInfoLabel;
        public GameObject TimeOver;

        /// <summary>
        /// The pet's flyweight pair must be the client Item.BinaryFlyweight, since the as-cast
        /// gives null for any other type. The level label is the localized prefix followed directly
        /// by the level number, with no separator. Every call makes new handler objects and leaves
        /// TimeOver shown.
        /// </summary>
        public void SetItem(Logic.NFeature.Item petItem, Logic.NFeature.Item focusItem)
        {
            var flyweight = petItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            var itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);
            var level = petItem.Pet.PetLevel.Index.Value.ToString();
            var levelString = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIPetPeriodExtensionItem_Level");

            TextPetName.SetText(itemName);
            TextPetLevel.SetText(levelString + level);
            AttachIcon.SetSpriteCustomSize(flyweight.IconName, 2);
            ItemInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetPeriodExtensionPopup.ItemInfoButton(petItem);
            SlotButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetPeriodExtensionPopup.SlotButton(petItem, focusItem);
            ItemInfoLabel.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIPetPeriodExtensionItem_ItemInfo"));


            TimeOver.SetActive(true);
        }
    }
}
