/*
 * Holds the single confirm button of a purchase failure notice; it carries no logic of its own.
 */
using UnityEngine;
using UIBase.NComponent;
using Logic.NFeature;
using Swift.Infra.Basis;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NObject;
namespace NGameObject.NControl.NGuildMenu.SimpleNotice {
    // Component
    public class BuyFaile : MonoBehaviour {
        public CUIButton BtnConfirm;

        public BuyFaile () {
        }
    }
}
