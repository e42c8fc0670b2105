/*
 * Shows an exit confirmation popup in one of two forms. If any unexpired mail in the user or
 * account mailbox expires within the configured number of days, the expire-mail form loads,
 * otherwise the plain form. Open starts an asynchronous load and stores the returned reference on
 * the field, and the load callback then enables the popup and wires its OK, Cancel and Select
 * buttons to the Exit, Cancel and Select handlers. The field references act as guards against a
 * second load, and Close unloads whichever popups are set and clears them so a later Open can load
 * again.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NHandler.NControl.NExitPopup;

namespace NGameProcess.NField.NFunction
{
    //==================================================
    public static class ExitPopup
    {
        //--------------------------------------------------
        public static void Open()
        {
            Field field = Static.Instance.Field;

            // Each branch checks only its own field reference, so the plain popup being open does
            // not stop the expire-mail popup from loading, and Close clears both.
            if (IsExpireMail())
            {
                //유효기간 만료 메일이 있을 경우
                if (field.ExpireMailExitPopup != null)
                {
                    // The popup is already loaded or still loading, so a repeated Open does
                    // nothing.
                    return;
                }

                // 프리팹 생성.
                field.ExpireMailExitPopup = Loader<ExpireMailExitPopup>.Load(LoadSuccessExpireMail);
            }
            else
            {
                if (field.ExitPopup != null)
                {
                    return;
                }

                // 프리팹 생성.
                field.ExitPopup = Loader<NGameObject.NObject.NField.NControl.ExitPopup>.Load(LoadSuccess);
            }
         }

        /// <summary>
        /// Returns true when at least one mail in either mailbox is still valid but has fewer whole
        /// days left than ExpireMail_LimitedDay; empty mailboxes give false.
        /// </summary>
        private static bool IsExpireMail()
        {
            System.DateTime localTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            var isExpireMail = false;
            //핸드폰 유효기간 만료 메일 체크
            foreach (var data in Logic.Static.Entity.User.Mail.DataTree)
            {
                // Already expired mails are skipped, so only mail that is about to expire counts.
                if (localTime >= data.Value.ExpireTime)
                {
                    continue;
                }

                var remainTime = data.Value.ExpireTime - localTime;

                // Days truncates, so 2 days 5 hours gives 2, and with a limit of 3 the check is
                // true; 23 hours left gives 0 days.
                if (Logic.NConfig.Static.NLogic.Mail.ExpireMail_LimitedDay > remainTime.Days)
                {
                    isExpireMail = true;
                    // The break only leaves the user mailbox loop, so the account loop still runs
                    // even after a match.
                    break;
                }
            }

            //계정 유효기간 만료 메일 체크
            foreach (var data in Logic.Static.Entity.Account.Mail.DataTree)
            {
                if (localTime >= data.Value.ExpireTime)
                {
                    continue;
                }

                var remainTime = data.Value.ExpireTime - localTime;

                if (Logic.NConfig.Static.NLogic.Mail.ExpireMail_LimitedDay > remainTime.Days)
                {
                    isExpireMail = true;
                    break;
                }
            }

            return isExpireMail;
        }

        private static void LoadSuccessExpireMail(NGameObject.NObject.NField.NControl.ExpireMailExitPopup objectControl)
        {
            Field field = Static.Instance.Field;
            // This relies on Load having returned and its result being stored in the field before
            // the callback runs.
            Trace.Assert(objectControl == field.ExpireMailExitPopup);
            field.ExpireMailExitPopup.Control.Enable(true);
            field.ExpireMailExitPopup.Control.OkButton.Handler = new Exit();
            field.ExpireMailExitPopup.Control.CancelButton.Handler = new Cancel();
            field.ExpireMailExitPopup.Control.SelectButton.Handler = new Select();
        }

        /// <summary>
        /// Same wiring as the expire-mail callback, applied to the plain popup.
        /// </summary>
        private static void LoadSuccess(NGameObject.NObject.NField.NControl.ExitPopup objectControl)
        {
            Field field = Static.Instance.Field;
            Trace.Assert(objectControl == field.ExitPopup);
            field.ExitPopup.Control.Enable(true);
            field.ExitPopup.Control.OkButton.Handler = new Exit();
            field.ExitPopup.Control.CancelButton.Handler = new Cancel();
            field.ExitPopup.Control.SelectButton.Handler = new Select();
        }

        /// <summary>
        /// Fills the loaded UI through the field, wires the same three handlers as LoadSuccess, and
        /// also applies the common font to the plain popup.
        /// </summary>
        private static void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            Field field = Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            field.ExitPopup.Control.Enable(true);
            field.ExitPopup.Control.OkButton.Handler = new Exit();
            field.ExitPopup.Control.CancelButton.Handler = new Cancel();
            field.ExitPopup.Control.SelectButton.Handler = new Select();

            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.ExitPopup.Control);
        }

        //--------------------------------------------------
        public static void Close()
        {
            Field field = Static.Instance.Field;
            if (field.ExitPopup != null)
            {
                Loader<NGameObject.NObject.NField.NControl.ExitPopup>.Unload(field.ExitPopup);
                field.ExitPopup = null;
            }

            if (field.ExpireMailExitPopup != null)
            {
                Loader<ExpireMailExitPopup>.Unload(field.ExpireMailExitPopup);
                field.ExpireMailExitPopup = null;
            }
        }
    }
}
