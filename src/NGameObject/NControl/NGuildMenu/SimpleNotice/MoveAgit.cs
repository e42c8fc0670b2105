/*
 * Holds the cancel and confirm buttons of the MoveAgit notice; it has no logic, so other code
 * wires their handlers.
 */
using UnityEngine;
using UIBase.NComponent;
using Logic.NFeature;
using Swift.Infra.Basis;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NObject;
namespace NGameObject.NControl.NGuildMenu.SimpleNotice {
    // Component
    public class MoveAgit : MonoBehaviour {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;

        // Constructor
        public MoveAgit () {
        }
    }
}
