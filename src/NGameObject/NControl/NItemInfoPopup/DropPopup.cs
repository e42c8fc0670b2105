using UIBase.NObject;
using UIBase.NComponent;
using UnityEngine;
using Swift.Infra.Container;
using NGameProcess.NHandler.Common;
using ClientLogic.Table.NFlyweight;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction.NInventory;
using Logic.NTable.NFlyweight.NHotkey;
using Logic.NTable.NSubFlyweight.Hotkey.Group;
using Swift.Infra.Basis;
using Logic.NFeature.Item;
using Logic.NFeature.Item.Selector;
using NGameProcess;
using NGameProcess.NField;
using NGameProcess.NField.NFunction.NItemIdentifying;
using ClientLogic.Table.NFlyweight.Common.Tuple;
using NGameProcess.NField.NFunction;
using ClientLogic.Table.NFlyweight.NItem.Item;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NItem.ItemOrigin;
using Logic.NTable.NFlyweight.NItem.Item;
using ClientCommon.Display;

namespace NGameObject.NControl.NItemInfoPopup {
    // Component
    public class DropPopup : MonoBehaviour {
        /// <summary>
        /// Popup for dropping an item. It shows the icon, grade, name and count, with confirm and
        /// cancel buttons.
        /// </summary>
        public CUISprite ItemIcon;
        public CUISprite ItemGrade;
        public CUIText ItemName;
        public CUIText ItemCount;
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;

        // Constructor
        public DropPopup () {}
    }
}
