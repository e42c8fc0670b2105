/*
 * Button handler that passes the event index it was built with to EventWelcomeReward.ConfirmLeft
 * when released.
 */
namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace EventWelcomeReward
                {
                    public class ConfirmLeft : NBase.NObject.IHandler
                    {
                        /// <summary>
                        /// Set once by the constructor and never changed, so each button instance
                        /// is bound to one event.
                        /// </summary>
                        private int EventIndex = 0;

                        public ConfirmLeft(int eventIdx)
                        {
                            this.EventIndex = eventIdx;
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
							// No checks are made here. Any validation of the index is left to the
							// called function.
							NGameProcess.NLobby.NFunction.EventWelcomeReward.ConfirmLeft(this.EventIndex);
                        }
                    }
                }
            }
        }
    }
}
