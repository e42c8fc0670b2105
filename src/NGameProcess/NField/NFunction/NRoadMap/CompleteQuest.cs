/*
 * Shows completed quests on the road map by passing the field's CompleteList to Common. TouchTab
 * marks points and lists the focused world, or empties the list when no point is focused;
 * TouchPoint lists quests for the touched point.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;

namespace NGameProcess.NField.NFunction.NRoadMap
{
    public class CompleteQuest : IStrategy
    {
        public void TouchTab()
        {
            RoadMap.SetPointExpress("wm_iconbar_icon04");
            Field field = Static.Instance.Field;
            Common.RefreshQuestPoints(field.Quest.CompleteList);
            Point point = field.FieldMap.FocusPoint;
            if (point == null)
            {
                field.FieldMap.Control.NavigationList.RemoveAll();
                return;
            }
            Common.RefreshQuestList(field.Quest.CompleteList, point.WorldFlyweight);
        }

        public void TouchPoint(Point point)
        {
            Field field = Static.Instance.Field;
            Common.RefreshQuestList(field.Quest.CompleteList, point.WorldFlyweight);
        }
    }
}
