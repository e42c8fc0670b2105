/*
 * Shows guild members' locations on the road map. TouchTab resets ListLocation and sends a guild
 * member location request; the reply is not handled here, so until ListLocation is filled again
 * TouchPoint only empties the list. TouchPoint adds a guild row with level and name for each entry
 * in the touched point's world, except the player's own character.
 */
using ClientLogic.NXml;
using Logic.NPerform.NGame.NGuild;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;

namespace NGameProcess.NField.NFunction.NRoadMap
{
    public class Guild : IStrategy
    {
        public void TouchTab()
        {
            Field field = Static.Instance.Field;
            // Resetting here means locations left from a friend or earlier guild request are not
            // shown under this tab.
            field.FieldMap.ListLocation = null;
            RoadMap.SetPointExpress("wm_iconbar_icon07");
            QA_ReadGuilderLocation.Send();
        }

        public void TouchPoint(Point point)
        {
            Field field = Static.Instance.Field;
            field.FieldMap.Control.NavigationList.RemoveAll();
            if (field.FieldMap.ListLocation == null)
                return;

            foreach (Logic.NFeature.LocationView LocationView in field.FieldMap.ListLocation)
            {
                // An entry with no world cannot be compared to the point and is skipped.
                if (LocationView.worldFlyweight == null)
                    continue;
                if (LocationView.worldFlyweight == point.WorldFlyweight)
                {
                    // The player's own entry is excluded by character number.
                    if (LocationView.charNo == Logic.Static.Entity.User.Property.Player.CharNo)
                        continue;
                    UIBase.NObject.NList.UIListItem item = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                    NGameObject.NControl.NFieldMap.NavigationListItem uc_NavigationListItem = item.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();

                    uc_NavigationListItem.SetGuildAgentType(LocationView.level, LocationView.charName);
                    uc_NavigationListItem.SelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                    uc_NavigationListItem.SelectButton.SetReturnKey(uc_NavigationListItem);
                }
            }
        }
    }
}
