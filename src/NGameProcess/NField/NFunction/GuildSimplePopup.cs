/*
 * Shows a single guild popup on the field, either as a buff-purchase failure or as a banquet-start
 * failure, configuring it in a load-completion callback. Each Load method does nothing while
 * field.GuildSimplePopup is already set, stores the object returned by the loader, and passes the
 * matching LoadComplete method as the callback. The callback enables the control, switches its
 * type and attaches button handlers. For the banquet variant, the message and subMessage flag are
 * written onto the popup object so the callback can read them back when choosing which buttons
 * stay usable.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NHandler.NControl.NGuildSimplePopup;
using UIBase.NUtility;
using UnityEngine;

namespace NGameProcess.NField.NFunction
{
    public class GuildSimplePopup
    {
        public static void LoadBuyBuffErrorPopup()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // While a popup is held in the field, further requests are dropped rather than queued.
            if (field.GuildSimplePopup != null) return;

            field.GuildSimplePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Load(LoadCompleteBuyBuffErorPopup);
        }

        public static void LoadCompleteBuyBuffErorPopup(NGameObject.NObject.NField.NControl.GuildSimplePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Enabling goes through the field's stored reference, while the type and handlers are
            // set on the callback argument.
            field.GuildSimplePopup.Control.Enable();
            objectControl.Control.ChangeType(NGameObject.NControl.GuildSimplePopup.eType.BuyFaile);
            objectControl.Control.BuyFaile.BtnConfirm.Handler = new BuyBuffFaileConfirm();
        }

        //길드의 경우 국가 기간의 경우에는 바로 BAnquest Open 이 안되고 창이 따로 떠야 하기 때문에 이 부분을 추가 보완함
        public static void LoadBanquetCreatErrorPopup(string message, bool subMessage)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.GuildSimplePopup != null) return;
            field.GuildSimplePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Load(LoadCompleteBanquetCreatErrorPopup);
            // These are stored on the popup object because the completion callback takes only the
            // control and reads them from there.
            field.GuildSimplePopup.banquetErrorMessage = message;
            field.GuildSimplePopup.subMessage = subMessage;
        }

        public static void LoadCompleteBanquetCreatErrorPopup(NGameObject.NObject.NField.NControl.GuildSimplePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.GuildSimplePopup.Control.Enable();
            objectControl.Control.ChangeType(NGameObject.NControl.GuildSimplePopup.eType.BanquetStartFaile);
            // The plain confirm and cancel buttons share the same handler; only the banquet
            // confirm moves elsewhere.
            objectControl.Control.BanquetStartFaile.BtnConfirm.Handler = new BuyBuffFaileConfirm();
            objectControl.Control.BanquetStartFaile.BtnBanquetConfirm.Handler = new MoveAgitConfirm();
            objectControl.Control.BanquetStartFaile.BtnCancle.Handler = new BuyBuffFaileConfirm();

            // True leaves the banquet confirm and cancel buttons usable; false leaves only the
            // plain confirm button.
            if (field.GuildSimplePopup.subMessage)
            {
                objectControl.Control.BanquetStartFaile.BtnConfirm.Disable();
            }
            else
            {
                objectControl.Control.BanquetStartFaile.BtnBanquetConfirm.Disable();
                objectControl.Control.BanquetStartFaile.BtnCancle.Disable();
            }
            objectControl.Control.BanquetStartFaile.Description.SetText(field.GuildSimplePopup.banquetErrorMessage, false);
        }
    }
}
