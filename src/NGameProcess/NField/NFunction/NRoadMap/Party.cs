using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;

namespace NGameProcess.NField.NFunction.NRoadMap
{
    /// <summary>
    /// Party tab: without a party, the waiting party groups of the map (badges and group list,
    /// asked from the server); with one, the members standing in the touched region.
    /// </summary>
    public class Party : IStrategy
    {
        public void TouchTab()
        {
            RoadMap.SetPointExpress(NGameObject.NControl.FieldMap.PARTY_ICON);
            RoadMap.PartyMenuOpen();
            // The reply stores the groups and redraws this tab through RoadMap.PartyGroupRefresh.
            if (null == Logic.Static.Entity.User.Property.Player.Party)
                NFunction.Party.Request_PartyListGroup();
        }

        public void TouchPoint(Point point)
        {
            Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;
            // Without a party RefreshAgentList lists the groups of the region.
            if (null == party || null == point)
                return;

            Field field = Static.Instance.Field;
            foreach (System.Collections.Generic.KeyValuePair<uint, Logic.NFeature.Party.Partner> item in party.UserTree)
            {
                if (item.Value.World != point.WorldFlyweight)
                    continue;
                // The player's own character is left out of the list.
                if (item.Value.CharNo == Logic.Static.Entity.User.Property.Player.CharNo)
                    continue;

                UIBase.NObject.NList.UIListItem uiItem = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                NGameObject.NControl.NFieldMap.NavigationListItem listItem = uiItem.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                listItem.SelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                listItem.SelectButton.SetReturnKey(listItem);
                listItem.SetPartyAgentType(item.Value.Level, item.Value.CharName);
            }
        }
    }
}
