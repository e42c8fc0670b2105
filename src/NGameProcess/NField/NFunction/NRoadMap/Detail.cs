/*
 * Lists party members on the road map. Opening the tab hides point info, turns on point name tags
 * and lists members in the focused world; touching a point lists members in that point's world.
 * Each member whose World matches gets a navigation row showing level and character name, with a
 * selection handler.
 */
using ClientLogic.NXml;
using static Logic.NFeature.Party;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NRoadMap
{
    public class Detail : IStrategy
    {
        public void TouchTab()
        {
            RoadMap.HidePointInfo();
            RoadMap.SetPointNameTag(true);
            Field field = Static.Instance.Field;
            ShowPartyInfo(field.FieldMap.FocusPoint);
        }

        public void TouchPoint(Point point)
        {
            ShowPartyInfo(point);
        }

        private void ShowPartyInfo(Point point)
        {
            // Nothing is listed when no point is focused or the player has no party.
            if (point == null)
                return;

            if (Logic.Static.Entity.User.Property.Player.Party == null)
                return;

            Field field = Static.Instance.Field;

            foreach (System.Collections.Generic.KeyValuePair<uint, Partner> item in Logic.Static.Entity.User.Property.Player.Party.UserTree)
            {
                // Members whose recorded world differs from the point's world are left out.
                if (item.Value.World != point.WorldFlyweight)
                    continue;

                NGameObject.NControl.NFieldMap.NavigationListItem it = field.FieldMap.Control.NavigationList.Add(new ListItem(), false) as NGameObject.NControl.NFieldMap.NavigationListItem;
                it.SelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                it.SelectButton.SetReturnKey(it);

                it.SetPartyAgentType(item.Value.Level, item.Value.CharName);
            }
        }
    }
}
