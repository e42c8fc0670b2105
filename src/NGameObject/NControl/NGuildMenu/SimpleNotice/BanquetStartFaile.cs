/*
 * Holds the banquet start failure notice widgets: two confirm buttons, a cancel button and a
 * description text, with no logic to set them.
 */
using UnityEngine;
using UIBase.NComponent;
using Swift.Infra.Basis;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NObject;
namespace NGameObject.NControl.NGuildMenu.SimpleNotice {
    // Component
    public class BanquetStartFaile : MonoBehaviour {
        public CUIButton BtnConfirm;
        public CUIButton BtnBanquetConfirm;
        public CUIButton BtnCancle;
        public CUIText Description;

        // Constructor
        public BanquetStartFaile () {
        }
    }
}
