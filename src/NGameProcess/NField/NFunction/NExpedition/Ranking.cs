namespace NGameProcess.NField.NFunction.NExpedition
{
    using ETab = NGameObject.NControl.ExpeditionRankingPopup.ETab;
    using Property = Logic.NFeature.NProperty.Expedition;

    /// <summary>
    /// Expedition ranking popup: the ranking sorted by damage or by potions, with the player's own
    /// place, name and value.
    /// </summary>
    public static class Ranking
    {
        public static void Close()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ExpeditionRankingPopup)
                return;

            field.ExpeditionRankingPopup.Control.Clean();
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ExpeditionRankingPopup>.Unload(field.ExpeditionRankingPopup);
            field.ExpeditionRankingPopup = null;
        }

        /// <summary>
        /// Sorts the ranking for the tab; a player who is not ranked gets empty own labels.
        /// </summary>
        public static void ChangeTab(ETab tab)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ExpeditionRankingPopup)
                return;

            var control = field.ExpeditionRankingPopup.Control;
            control.SetTab(tab);

            var list = Logic.Static.Entity.User.Expedition.RankingList;
            if (ETab.Damage == tab)
                list.Sort(new Property.DamageSort());
            else
                list.Sort(new Property.PotionSort());

            long charNo = (long)Logic.Static.Entity.User.Property.Player.CharNo;
            int index = list.FindIndex(r => r.charNo == charNo);
            if (0 > index)
            {
                control.TextMyRanking.SetText(string.Empty);
                control.TextMyName.SetText(string.Empty);
                control.TextMyValue.SetText(string.Empty);
                return;
            }

            var my = list[index];
            control.TextMyRanking.SetText(index + 1);
            control.TextMyName.SetText(my.charName);
            control.TextMyValue.SetText((ETab.Damage == tab) ? my.damage : my.potion);
        }
    }
}
