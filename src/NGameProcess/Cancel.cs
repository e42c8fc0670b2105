/*
 * Release handler for the cancel button of the toy withdrawal popup. It reports the refusal to the
 * toy facade through Recover(false) and then sets the popup's Result to Cancel. Because both
 * buttons require Result to be Enable, later presses of either button then do nothing.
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
                    public class Cancel : NBase.NObject.IHandler
                    {
                        public Cancel()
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
                            // Only a popup still in Enable takes an answer, so a repeated press or a
                            // press after Confirm never calls Recover again.
                            if (popup.Result != NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup.EResult.Enable) return;
                            // Recover runs before Result changes. If Recover throws, Result stays
                            // Enable and the button can be pressed again.
                            NGameObject.NToy.Static.Instance.Facade.Recover(false);
                            popup.Result = NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup.EResult.Cancel;
                        }
                    }
                }
            }
        }
    }
}
