/*
 * Popup shown for a map move in one of three forms: automatic move, manual move, or not possible.
 * Open picks the form and shows the popup, and Close disables it.
 */
using System;
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using Logic.NTable;
using Logic.NTable.NFlyweight;
using Logic;
using NGameProcess.NStatic;

namespace NGameObject.NControl {

	public class MapSetPopup : IControl {

	    [Serializable]
	    public class PossibleSet {
	        public GameObject GameObj;
	        public CUIText ToPlace;
	        public CUIButton MoveButton;
	        public CUIButton CancelButton;
	    }

	    public enum EType {
	        AutoMove = 0,
            ManuallyMove = 1,
	        Impossible = 2,
	    }

        public PossibleSet AutoMoveSet;
        public PossibleSet ManuallyMoveSet;
        public GameObject ImpossibleSet;
	    public CUIText AutoMoveToPlace;
        public CUIText ManuallyMoveToPlace;
        public CUIButton ConfirmButton;


	    /// <summary>
	    /// Nothing is pushed here; Open registers the cancel button for whichever form it shows.
	    /// </summary>
	    public override void SetBackButton() {

	    }

	    public void Open(EType type) {
            // All three layouts are hidden first so only the requested one shows. The two move
            // forms push their cancel button onto the back stack, while Impossible pushes nothing.
            AutoMoveSet.GameObj.SetActive(false);
            ManuallyMoveSet.GameObj.SetActive(false);
            ImpossibleSet.SetActive(false);

            if (type == EType.AutoMove) {
                AutoMoveSet.GameObj.SetActive(true);
                StackBackButton.Push(AutoMoveSet.CancelButton);
            }
            else if (type == EType.ManuallyMove) {
                ManuallyMoveSet.GameObj.SetActive(true);
                StackBackButton.Push(ManuallyMoveSet.CancelButton);
            }
            else if (type == EType.Impossible)
                ImpossibleSet.SetActive(true);

			// Enable runs for every type; a value outside the enum shows the popup with no layout
			// active.
			Enable(true);
	    }

	    public void Close() {
            Disable();
	    }
	}
}
