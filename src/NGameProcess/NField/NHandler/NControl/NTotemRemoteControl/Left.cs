/*
 * Left button of the totem remote control. On press, it sets ToggleLeft and sends move-left. On
 * release, it clears ToggleLeft and sends stop only when ToggleRight is also clear, so no stop
 * goes out while the right button is still held.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NTotemRemoteControl
{
    public class Left : NBase.NObject.IHandler
    {
        public Left()
        {
        }

        public void OnDown()
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

            if (objectField.TotemRemoteControl.Target == null)
            {
                return;
            }

            objectField.TotemRemoteControl.ToggleLeft = true;
            Logic.NPerform.NGame.NSkill.CN_TotemControl.SendMoveLeft(Logic.Static.Entity.ServerTick, objectField.TotemRemoteControl.Target.Handle);
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

            if (objectField.TotemRemoteControl.Target == null)
            {
                return;
            }

            // A release with no recorded press sends nothing; this covers a press that returned
            // early because no target was set at that moment.
            if (objectField.TotemRemoteControl.ToggleLeft == false)
            {
                return;
            }

            objectField.TotemRemoteControl.ToggleLeft = false;
            // ToggleLeft was just cleared, so this test reduces to ToggleRight; for example,
            // releasing left while right is still down sends no stop.
            if (objectField.TotemRemoteControl.ToggleLeft == false && objectField.TotemRemoteControl.ToggleRight == false)
            {
                Logic.NPerform.NGame.NSkill.CN_TotemControl.SendStop(Logic.Static.Entity.ServerTick, objectField.TotemRemoteControl.Target.Handle);
            }
        }
    }
}
