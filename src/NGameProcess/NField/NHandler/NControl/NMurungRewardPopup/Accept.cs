/*
 * Release handler that sends the request to receive the Murung reward and leaves the popup itself
 * as it is.
 */
using Logic;
using Logic.NPerform.NGame.NWeeklyRanking;

namespace NGameProcess.NField.NHandler.NControl.NMurungRewardPopup
{
    public class Accept : NBase.NObject.IHandler
    {
        public void OnDown()        { }

        public void OnLongDown()    { }

        public void OnHover()       { }


        public void OnUp()
        {
            QA_ReceiveMurungReward.Send();
        }
    }
}
