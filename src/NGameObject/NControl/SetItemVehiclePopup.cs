/*
 * Holds a vehicle popup's icon, name text, option and note lists, and confirm and close buttons.
 * SetBackButton and SetTutorial are both overridden with empty bodies, so no back-button target is
 * registered.
 */
using UnityEngine;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NVehicle;
using Logic.NFeature;
using NGameObject.NObject;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl
{
    public class SetItemVehiclePopup : IControl
    {
        #region Member/Nested
        public CUIItemIcon VehicleIcon;
        public CUIText TextVehicleName;
        public CUIListNew VehicleOptionList;
        public CUIListNew NoteList;
        public CUIButton BtnConfirm;
        public CUIButton BtnClose;

        #endregion
        #region Method
        public override void SetBackButton()
        {
        }

        public override void SetTutorial()
        {
        }

        #endregion
    }
}
