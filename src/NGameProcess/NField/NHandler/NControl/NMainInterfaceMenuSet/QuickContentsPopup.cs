/*
 * Sends the Murung reward confirm request from the weekly ranking namespace when the popup's
 * button is released; the other pointer events are empty.
 */
using NBase.NObject;
using Logic.NPerform.NGame.NWeeklyRanking;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class QuickContentsPopup : IHandler
    {
        public QuickContentsPopup()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        /// <summary>
        /// X 버튼을 눌렀을 때, 보상받기 처리
        /// </summary>
        public void OnUp()
        {
            QA_MurungRewardConfirm.Send();
        }
    }
}
