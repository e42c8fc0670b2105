/*
 * One seal slot: it stores a selection flag that only SetSelected changes, and that call hides the
 * plus marker while selected and shows it otherwise; LinkLine reads IsSelected to decide its line.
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
    public class Slot : MonoBehaviour {
        public UILabel lbName;
        public UISprite nameFrame;
        public GameObject plus;
        public GameObject isRewarded;
        public UISprite jobIcon;
        public CUIButton Btn;

        /// <summary>
        /// Starts false, but the plus marker only matches it once SetSelected has run.
        /// </summary>
        bool isSelected;

        // Constructor
        public Slot () {}

        public uint Place {
            get;
            set;
        }

        public bool IsSelected {
            get{ return this.isSelected; }
        }

        public void SetSelected (bool isSelected) {
            this.isSelected = isSelected;
            if (this.isSelected == true) {
                this.plus.SetActive (false);
            } else {
                this.plus.SetActive (true);
            }
        }
    }
}
