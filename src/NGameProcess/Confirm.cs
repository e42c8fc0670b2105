/*
 * Release handler for the confirm button of the toy withdrawal popup and the counterpart of
 * Cancel. It accepts a press only while Result is Enable, passes true to the toy facade's Recover,
 * and then records Confirm as the Result so the answer is taken once.
 */
using UnityEngine;
using UIBase;

namespace NGameProcess
{
    namespace NStatic
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NToyWithdrawalPopup
                {
                    public class Confirm : NBase.NObject.IHandler
                    {
                        public Confirm()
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
                            NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup popup = NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup;
                            // With no popup instance there is no Result to check, so the press is
                            // ignored.
                            if (popup == null) return;
                            // Only a popup still in Enable takes an answer, so a second press or a
                            // press after Cancel is ignored.
                            if (popup.Result != NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup.EResult.Enable) return;
                            // Passing true marks agreement; Cancel makes the same call with false.
                            NGameObject.NToy.Static.Instance.Facade.Recover(true);
                            popup.Result = NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup.EResult.Confirm;
                        }
                    }
                }
            }
        }
    }
}
