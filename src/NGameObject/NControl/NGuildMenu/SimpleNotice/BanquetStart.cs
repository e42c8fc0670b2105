/*
 * Holds the cancel and confirm buttons of the banquet start notice; it has no logic, so other code
 * assigns their handlers.
 */
using UnityEngine;
using UIBase.NComponent;
using Swift.Infra.Basis;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NObject;
namespace NGameObject.NControl.NGuildMenu.SimpleNotice {
    // Component
    public class BanquetStart : MonoBehaviour {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;

        // Constructor
        public BanquetStart () {
        }
    }
}
