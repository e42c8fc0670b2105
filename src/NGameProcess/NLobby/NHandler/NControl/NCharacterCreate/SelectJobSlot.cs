/*
 * Release handler for a job slot that selects the pressed job unless that job is already selected
 * or job changes are not permitted.
 */
using NBase.NObject;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NLobby.NFunction.NUI;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    // 직업선택
    public class SelectJobSlot : IHandler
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
            // The pressed slot comes from the shared UI Temp.Key, cast to a job slot item.
            var index = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NCharacterCreate.JobSlotItem;
            var control = NGameObject.NObject.Static.Instance.Lobby.CharacterCreate2.Control;
            // select same item
            if (control.SelectedJobItem == index)
                return;

            // This check comes after the same-item test, so pressing the current job never shows
            // the not-permitted notice.
            var permit = control.PermitSelectJob;
            if (false == permit)
            {
                SystemMessage.Notify("CharacterCreate_DontPermit_ChangeJob");
                return;
            }

            CharacterCreate.SelectJob(index);
            return;
        }
    }
}
