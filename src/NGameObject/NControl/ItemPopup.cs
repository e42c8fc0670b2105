/*
 * Holds a base popup, an optional compare popup and the selected popup, contents, button and
 * inner-popup types. Initialize prepares the base popup and then the compare popup. Each one has
 * its GameObject switched on, its Initialize called, and the GameObject switched off again, so
 * both start hidden.
 */
using ClientLogic.Table;
using ClientLogic.Table.NFlyweight.NItem;
using Logic;
using Logic.NFeature;
using Logic.NTable.NFlyweight.NItem;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl 
{
    public class ItemPopup : IControl
    {
        // --------------------------------------------------------------------
        // IComponentData
        // --------------------------------------------------------------------
        public NItemPopup.Popup Popup_Base;
        public GameObject Popup_Compare_ParentObject;

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------
        public NItemPopup.Popup Popup_Compare { get; set; }
        public NItemPopup.Types.PopupType SelectPopupType { get; set; }
        public NItemPopup.Types.ContentsType SelectContentsType { get; set; }
        public NItemPopup.Types.ButtonType SelectButtonType { get; set; }
        public NItemPopup.Types.InnerPopupType SelectInnerPopupType { get; set; }
        public NItemPopup.Types.InnerPopupType CurrentInnerPopupType { get; set; }

        public override void SetBackButton()
        {

        }

        public override void SetTutorial()
        {
        }

        public void Initialize()
        {
            Initialize_Base();
            Initialize_Compare();
        }

        /// <summary>
        /// Popup_Base is not null-checked, so it must be assigned first. Activating the GameObject
        /// before Initialize lets Unity run any pending Awake and OnEnable on it.
        /// </summary>
        public void Initialize_Base()
        {
            Popup_Base.gameObject.SetActive(true);
            Popup_Base.Initialize();
            Popup_Base.gameObject.SetActive(false);
        }

        public void Initialize_Compare()
        {
            // Popup_Compare is an auto-property, which Unity does not serialize, so it stays null
            // unless code sets it; this step is then skipped.
            if (Popup_Compare == null)
                return;
            Popup_Compare.gameObject.SetActive(true);
            Popup_Compare.Initialize();
            Popup_Compare.gameObject.SetActive(false);
        }
    }
}
