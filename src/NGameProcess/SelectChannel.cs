/*
 * Option-menu handler that asks the server for the channel list when pressed. If the player's
 * battler is disabled, it shows a system notice instead and sends nothing.
 */
using UnityEngine;

namespace NGameProcess
{
    namespace NField
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NOption
                {
                    // 채널선택
                    public class SelectChannel : NBase.NObject.IHandler
                    {
                        public SelectChannel()
                        {
                        }

                        #region IHandler Void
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
                            // The check compares with false, so only an IsEnable of false blocks
                            // the request. The notice key used is CannotUseAutoMove.
                            if(Logic.Static.Entity.User.Property.Battler.IsEnable == false)
                            {
                                NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                                return;
                            }
                            // Sends QA_RefreshChannelList with no arguments. Nothing here handles
                            // the reply.
                            Logic.NPerform.NGame.NUser.QA_RefreshChannelList.Send();
                        }
                        #endregion // IHandler Void
                    }
                }
            }
        }
    }
}
