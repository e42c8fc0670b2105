/*
 * Draws a connecting line between two seal slots: OnUpdate shows the Enabled object only while
 * both linked Slot components report IsSelected, and hides it otherwise.
 */
using UIBase.NObject;
using UIBase.NComponent;
using UnityEngine;
using ClientLogic.Table.NFlyweight;
using ClientLogic.Table.NFlyweight.NLanguage;
using Swift.Infra.Basis;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NHandler.NControl;
namespace NGameObject.NControl.NGuildSeal {
    // Component
    public class LinkLine : MonoBehaviour {
        public GameObject Enabled;
        public Slot LinkSlot1;
        public Slot LinkSlot2;

        // Constructor
        public LinkLine () {
        }

        /// <summary>
        /// Unity never calls this by name, so it must be called after either slot's selection
        /// changes; both slot references must be set.
        /// </summary>
        public void OnUpdate () {
            if (this.LinkSlot1.IsSelected == true
                && this.LinkSlot2.IsSelected == true) {
                this.Enabled.SetActive (true);
            } else {
                this.Enabled.SetActive (false);
            }
        }
    }
}
