/*
 * Handles a tap on a guild seal slot. It reads the Slot from the UI Temp object and sends the
 * slot's Place with QA_SelectSealed unless that slot is already selected.
 */
using UnityEngine;

using NGameObject;
using NGameProcess;
using Logic;

namespace NGameProcess.NField.NHandler.NControl.NGuildSeal
{
    public class SelectSlot : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.NGuildSeal.Slot slotControl = UIBase.NComponent.Static.Instance.Temp.transform.GetComponent<NGameObject.NControl.NGuildSeal.Slot>();
            // Tapping the slot that is already selected sends no request.
            if (slotControl.IsSelected)
                return;

            Logic.NPerform.NGame.NGuild.QA_SelectSealed.Send(slotControl.Place);
        }
    }
}
