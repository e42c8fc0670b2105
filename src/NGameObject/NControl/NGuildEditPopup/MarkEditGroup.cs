/*
 * Holds the guild mark editing panel's confirm and cancel buttons, the list of marks, and the
 * state kept while editing: an init flag, the chosen mark, and marks keyed by an int slot.
 */
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NGuildEditPopup
{
    public class MarkEditGroup : MonoBehaviour
    {
        public CUIButton OkButton;
        public CUIButton CancelButton;

        public CUIList MarkList;

        /// <summary>
        /// Created once with the component; SlotTree returns this same instance, so outside code
        /// can change its entries but cannot replace it.
        /// </summary>
        private Dictionary<int, ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight> slotTree = new Dictionary<int, ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight>();

        public bool Initialize { get; set; }
        public ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight SelectedMark { get; set; }
        public Dictionary<int, ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight> SlotTree { get { return slotTree; } }
    }
}
