/*
 * Right button of the totem remote control, mirroring the left one. On press, it sets ToggleRight
 * and sends move-right with the server tick and the target handle. On release, it clears
 * ToggleRight and sends stop only if ToggleLeft is clear too.
 */
using UnityEngine;

using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NTotemRemoteControl
{
    public class Right : NBase.NObject.IHandler
    {
        public Right()
        {
        }

        public void OnDown()
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

            if (objectField.TotemRemoteControl.Target == null)
            {
                return;
            }

            objectField.TotemRemoteControl.ToggleRight = true;
            Logic.NPerform.NGame.NSkill.CN_TotemControl.SendMoveRight(Logic.Static.Entity.ServerTick, objectField.TotemRemoteControl.Target.Handle);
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

            // Returning when ToggleRight is false means a stop can only follow a release that
            // comes after a recorded press.
            if (objectField.TotemRemoteControl.ToggleRight == false)
            {
                return;
            }

            objectField.TotemRemoteControl.ToggleRight = false;
            // Both toggles live on the shared TotemRemoteControl object, so the left and right
            // handlers together decide when the stop is sent.
            if (objectField.TotemRemoteControl.ToggleLeft == false && objectField.TotemRemoteControl.ToggleRight == false)
            {
                Logic.NPerform.NGame.NSkill.CN_TotemControl.SendStop(Logic.Static.Entity.ServerTick, objectField.TotemRemoteControl.Target.Handle);
            }
        }
    }
}
