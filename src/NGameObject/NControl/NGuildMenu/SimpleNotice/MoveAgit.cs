using UnityEngine;
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NGuild;
using Logic.NFeature;
using Swift.Infra.Basis;
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.Common;
using UIBase.NObject;
using ClientLogic.Table.NFlyweight.NProfession;
namespace NGameObject.NControl.NGuildMenu.SimpleNotice {
    // Component
    public class MoveAgit : MonoBehaviour {
        /// <summary>
        /// Confirmation prompt for moving to the agit, with cancel and confirm buttons.
        /// </summary>
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;

        // Constructor
        public MoveAgit () {
        }
    }
}
