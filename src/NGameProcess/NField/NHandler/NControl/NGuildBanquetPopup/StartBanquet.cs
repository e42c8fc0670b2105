/*
 * Releasing the start banquet button loads the guild simple popup and stores it on the field. Once
 * loading completes, the callback enables it, switches it to its banquet start layout and attaches
 * confirm and cancel handlers to its two buttons.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildBanquetPopup
{
    public class StartBanquet : NBase.NObject.IHandler
    {
        public StartBanquet()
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
            var field = NGameObject.NObject.Static.Instance.Field;
            // An open simple popup blocks a second load, so repeated presses do not stack popups.
            if (field.GuildSimplePopup != null)
            {
                return;
            }

            field.GuildSimplePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Load(LoadCompleteGuildSimplePopup);
        }

        /// <summary>
        /// Load-complete callback. It reads the popup both from the field and from its argument, so
        /// the field must already hold the loaded popup when it runs.
        /// </summary>
        public static void LoadCompleteGuildSimplePopup(NGameObject.NObject.NField.NControl.GuildSimplePopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            field.GuildSimplePopup.Control.Enable(true);
            // The layout type is switched before the BanquetStart buttons receive their handlers.
            objectControl.Control.ChangeType(NGameObject.NControl.GuildSimplePopup.eType.BanquetStart);
            objectControl.Control.BanquetStart.BtnConfirm.Handler = new NHandler.NControl.NGuildSimplePopup.StartBanquetConfirm() ;
            objectControl.Control.BanquetStart.BtnCancel.Handler = new NHandler.NControl.NGuildSimplePopup.StartBanquetCancle();
        }
    }
}
