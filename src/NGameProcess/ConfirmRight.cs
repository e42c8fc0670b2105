/*
 * Button handler that passes its event index to EventWelcomeReward.ConfirmRight when released, in
 * the same way as ConfirmLeft.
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
                    public class ConfirmRight : NBase.NObject.IHandler
                    {
						private int EventIndex = 0;

						public ConfirmRight(int eventIdx)
						{
							// Fixed for the life of the handler, so the index must be known when
							// the button is wired up.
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
							NGameProcess.NLobby.NFunction.EventWelcomeReward.ConfirmRight(this.EventIndex);
						}
                    }
                }
            }
        }
    }
}
