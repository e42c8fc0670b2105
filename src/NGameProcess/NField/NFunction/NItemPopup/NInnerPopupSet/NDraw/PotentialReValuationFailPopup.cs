/*
 * Draws the popup that reports a failed revaluation attempt. Open starts loading and stores a
 * color prefix and a message key from the info. LoadComplete resolves the key through the language
 * table, puts the color in front, shows the result and wires the confirm button. Close unloads the
 * UI and clears the field.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NFailPopup;
    using Logic;
    using ClientLogic.Table.NFlyweight.NLanguage;

    public class PotentialReValuationFailPopup : IDrawInnerPopup
    {
        public PotentialReValuationFailPopup()
        {
        }

        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A repeat Open returns before the stored color and message are overwritten.
            if (null != field.ItemPopupPotentialReValuationFailPopup)
            {
                return;
            }

            field.ItemPopupPotentialReValuationFailPopup = NResource.NUI.Loader<ItemPopupPotentialReValuationFailPopup>.Load(LoadComplete);
            // Both are read in LoadComplete, which asserts it runs after Load has returned and
            // this field is set.
            field.ItemPopupPotentialReValuationFailPopup.Color = info.ContentsData.PotentialReValuationFail.Color;
            field.ItemPopupPotentialReValuationFailPopup.FailMessage = info.ContentsData.PotentialReValuationFail.FailMessage;

        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if ((null == field.ItemPopupPotentialReValuationFailPopup) ||
                (null == field.ItemPopupPotentialReValuationFailPopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupPotentialReValuationFailPopup>.Unload(field.ItemPopupPotentialReValuationFailPopup);
            field.ItemPopupPotentialReValuationFailPopup = null;
        }

        private void LoadComplete(ItemPopupPotentialReValuationFailPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupPotentialReValuationFailPopup);

            field.ItemPopupPotentialReValuationFailPopup.Control.Enable(true);

            // FailMessage is a key, not display text; GetMessage maps it to the localized string.
            string message = Language.Static.Instance.GetMessage(field.ItemPopupPotentialReValuationFailPopup.FailMessage);
            // Color is joined in front of the message text, the same way Common puts a TextColor
            // value before the cost numbers.
            field.ItemPopupPotentialReValuationFailPopup.Control.Message.SetText(
                field.ItemPopupPotentialReValuationFailPopup.Color + message);
            field.ItemPopupPotentialReValuationFailPopup.Control.Btn_Confirm.Handler = new Confirm();
        }


    }
}
