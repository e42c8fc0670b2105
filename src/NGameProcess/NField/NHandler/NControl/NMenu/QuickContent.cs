/*
 * On button release, sends a QA_MurungRewardConfirm request with no arguments; other inputs are
 * ignored.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class QuickContent : IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp()
        {
            Logic.NPerform.NGame.NWeeklyRanking.QA_MurungRewardConfirm.Send();
        }
    }
}
