/*
 * Holds the item drop confirmation widgets: item icon and grade sprites, name and count texts, and
 * confirm and cancel buttons; it has no logic, so other code fills them and wires their handlers.
 */
using UIBase.NObject;
using UIBase.NComponent;
using UnityEngine;
using ClientLogic.Table.NFlyweight;
using ClientLogic.Table.NFlyweight.NLanguage;
using Swift.Infra.Basis;
using NGameProcess;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;
using ClientLogic.Table.NFlyweight.NItem;

namespace NGameObject.NControl.NItemInfoPopup {
    // Component
    public class DropPopup : MonoBehaviour {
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
