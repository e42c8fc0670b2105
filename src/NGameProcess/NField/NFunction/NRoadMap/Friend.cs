/*
 * Shows friends' locations on the road map. TouchTab clears the stored ListLocation and sends a
 * friend location request; the reply is not read here, so TouchPoint lists nothing until
 * ListLocation is set again. TouchPoint empties the navigation list and then, from ListLocation,
 * adds a row with level and name for each friend in the touched point's world, leaving out the
 * player's own character.
 */
using ClientLogic.NXml;
using Logic.NPerform.NGame.NUser;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;

namespace NGameProcess.NField.NFunction.NRoadMap
{
    public class Friend : IStrategy
    {
        public void TouchTab()
        {
            Field field = Static.Instance.Field;
            // Clearing before the request keeps locations from an earlier request from being
            // listed.
            field.FieldMap.ListLocation = null;
            RoadMap.SetPointExpress("wm_iconbar_icon06");
            QA_ReadFriendsLocation.Send();
        }

        public void TouchPoint(Point point)
        {
            Field field = Static.Instance.Field;
            field.FieldMap.Control.NavigationList.RemoveAll();
            if (field.FieldMap.ListLocation == null)
                return;
            foreach (Logic.NFeature.LocationView LocationView in field.FieldMap.ListLocation)
            {
                // Entries without a world cannot be matched to a point and are skipped.
                if (LocationView.worldFlyweight == null)
                    continue;
                if (LocationView.worldFlyweight == point.WorldFlyweight)
                {
                    // The player's own character number is excluded so the player does not appear
                    // among the listed friends.
                    if (LocationView.charNo == Logic.Static.Entity.User.Property.Player.CharNo)
                        continue;
                    UIBase.NObject.NList.UIListItem item = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                    NGameObject.NControl.NFieldMap.NavigationListItem uc_NavigationListItem = item.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                    uc_NavigationListItem.SetFriendAgentType(LocationView.level, LocationView.charName);
                    uc_NavigationListItem.SelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                    uc_NavigationListItem.SelectButton.SetReturnKey(uc_NavigationListItem);
                }
            }
        }
    }
}
