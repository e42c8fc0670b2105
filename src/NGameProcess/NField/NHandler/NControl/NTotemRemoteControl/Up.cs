/*
 * On press, sends a move-up command for the controlled totem with the current server tick and the
 * target's handle, and returns early without a target. Release is empty, so unlike left and right,
 * no stop follows.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NTotemRemoteControl
{
    public class Up : NBase.NObject.IHandler
    {
        public Up()
        {
        }

        public void OnDown()
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

            if (objectField.TotemRemoteControl.Target == null)
            {
                return;
            }

            Logic.NPerform.NGame.NSkill.CN_TotemControl.SendMoveUp(Logic.Static.Entity.ServerTick, objectField.TotemRemoteControl.Target.Handle);
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {

        }
    }
}
