/*
 * Switches the ranking popup tab. The pressed tab's value is read from the shared Temp.Key,
 * unboxed as an int and cast to ETab, then passed to Ranking.ChangeTab.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionRankingPopup
{
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameProcess.NField.NFunction;
    using UIBase.NComponent;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class Tab : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            ExpeditionRankingPopup.ETab key = (ExpeditionRankingPopup.ETab) ((int) UIBase.NComponent.Static.Instance.Temp.Key);
            NGameProcess.NField.NFunction.NExpedition.Ranking.ChangeTab(key);
        }
    }
}
