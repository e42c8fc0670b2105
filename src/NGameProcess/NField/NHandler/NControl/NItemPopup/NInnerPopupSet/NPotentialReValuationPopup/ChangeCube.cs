/*
 * Switches the potential revaluation popup back to cube selection. It hides the current cube's
 * name, need and icon. It shows the select description and the cube list for the popup's item,
 * clears the chosen cube, and lets the back button close the list.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup
{
    public class ChangeCube : NBase.NObject.IHandler
    {
        public ChangeCube()
        {
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {

        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            Field logic = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.ItemPopupPotentialReValuationPopup control = logic.ItemPopupPotentialReValuationPopup.Control;

            control.CubeSelectDesc.Enable();
            control.CubeName.Disable();
            control.NeedCube.Disable();
            control.CubeIcon.SetDefault();
            control.CubeSelectPopup.gameObject.SetActive(true);
            // The cube list is filled for the item stored on the revaluation popup.
            control.CubeSelectPopup.Initialize(NGameObject.NObject.Static.Instance.Field.ItemPopupPotentialReValuationPopup.Item);
            // Clearing CubeItem means no cube stays chosen until a new one is picked from the
            // list.
            logic.ItemPopupPotentialReValuationPopup.CubeItem = null;

            // Pushing the list's close button lets the back action dismiss the cube list first.
            NGameObject.NControl.StackBackButton.Push(logic.ItemPopupPotentialReValuationPopup.Control.CubeSelectPopup.CloseButton);
        }
    }
}
