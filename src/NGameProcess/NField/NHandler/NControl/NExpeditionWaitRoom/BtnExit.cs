/*
 * Handles release on the wait room's exit button. It shows the control's ExitObject, then pushes
 * the Exit panel's BtnCancel onto StackBackButton. Press, long-press and hover do nothing.
 */
using Logic.NFeature.NProperty;
using NBase;
using NGameObject;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom
{
    /// <summary>
    /// 대기실 나가기
    /// </summary>
    public class BtnExit : NBase.NObject.IHandler
    {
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.ExpeditionWaitRoom.Control.ExitObject.SetActive(true);

            NGameObject.NControl.StackBackButton.Push(field.ExpeditionWaitRoom.Control.Exit.BtnCancel);
        }
    }
}
