/*
 * On press, sends a move-down command for the remote-controlled totem, stamped with the current
 * server tick and the target's handle. Nothing is sent when no target is set, and release sends no
 * stop.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NTotemRemoteControl
{
    public class Down : NBase.NObject.IHandler
    {
        public Down()
        {
        }

        public void OnDown()
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

            if (objectField.TotemRemoteControl.Target == null)
            {
                return;
            }

            Logic.NPerform.NGame.NSkill.CN_TotemControl.SendMoveDown(Logic.Static.Entity.ServerTick, objectField.TotemRemoteControl.Target.Handle);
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
