/*
 * Makes the tapped play-time item the only selected one. Items whose Active marker is showing
 * switch back to Basic, then the tapped item switches to Active. The tapped item is read from the
 * shared UIBase Temp slot, and disabled items ignore the tap.
 */
using UnityEngine;
using NGameObject.NObject;
using NBase.NObject;
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NPlayTime
{
    public class NewBtnSelect : IHandler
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
            var playTimeItem = (global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewPlayTimeItem)global::UIBase.NComponent.Static.Instance.Temp;
            // A shown DisableObject marks an item that cannot be chosen, so the tap ends here
            // without changing any selection.
            if (playTimeItem.DisableObject.activeSelf) { return; }

            Field field = global::NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NewMiniDungeonPopup miniDungeonPopup = field.NewMiniDungeonPopup.Control;
            global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewPlayTime data = miniDungeonPopup.InfoPopup.PlayTime;

            if (data.PlayTimeList != null)
            {
                foreach (global::NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewPlayTimeItem playTime in data.PlayTimeList)
                {
                    if (playTime.Active.activeSelf == true)
                    {
                        playTime.Active.SetActive(false);
                        playTime.Basic.SetActive(true);
                    }
                }
                
                // The tapped item is selected after the reset, which leaves a single Active item
                // for NewEnter to find. If PlayTimeList is null, nothing changes.
                playTimeItem.Active.SetActive(true);
                playTimeItem.Basic.SetActive(false);
            }
        }
    }
}
