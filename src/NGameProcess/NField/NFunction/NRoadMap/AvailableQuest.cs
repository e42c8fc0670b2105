/*
 * Shows quests that can be started on the road map, and holds the quest helpers that the other
 * quest tabs share. TouchTab marks the map points of worlds that hold a quest's NPC, then lists
 * the focused world's quests; TouchPoint lists quests again for the touched point. Common takes
 * each task's active NPC code and asks Agent for the worlds that contain that NPC. It then either
 * turns on a point's express icon or adds a navigation row when the world equals the focused one.
 */
using Logic.NPerform.NGame.NQuest;
using BinaryFlyweight = Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NRoadMap
{
    public class AvailableQuest : IStrategy
    {
        public void TouchTab()
        {
            RoadMap.SetPointExpress("wm_iconbar_icon02");
            Field field = Static.Instance.Field;
            Common.RefreshQuestPoints(field.Quest.StartList);
            Point point = field.FieldMap.FocusPoint;
            // With no focused point there is no world to match, so the list is only emptied while
            // the map icons stay refreshed.
            if (point == null)
            {
                field.FieldMap.Control.NavigationList.RemoveAll();
                return;
            }
            Common.RefreshQuestList(field.Quest.StartList, point.WorldFlyweight);
        }
        
        public void TouchPoint(Point point)
        {
            Field field = Static.Instance.Field;
            Common.RefreshQuestList(field.Quest.StartList, point.WorldFlyweight);
        }
    }

    public static class Common
    {
        public static void RefreshQuestPoints(System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> taskFlyweights)
        {
            Field field = Static.Instance.Field;

            foreach (Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight in taskFlyweights)
            {
                // A task without an active NPC code has no worlds to search and is skipped.
                if (taskFlyweight.Active.DummyCode == null)
                    continue;

                System.Collections.Generic.List<BinaryFlyweight> worldFlyweights;
                Agent.SearchWorldsContainsNPC(taskFlyweight.Active.DummyCode, out worldFlyweights);
                foreach (BinaryFlyweight worldFlyweight in worldFlyweights)
                {
                    // Worlds absent from this map's PointTree have no point to mark; the check
                    // keeps the indexer below from being used with a missing key.
                    if (field.FieldMap.PointTree.ContainsKey(worldFlyweight) == false)
                        continue;
                    field.FieldMap.PointTree[worldFlyweight].PointObject.ExpressIcon.gameObject.SetActive(true);
                }
            }

        }

        public static void RefreshQuestList(System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> taskFlyweights, BinaryFlyweight focusWorld)
        {
            Field field = Static.Instance.Field;

            Quest.SetRefreshFlags();
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;
            // Clearing first means calling again for the same world rebuilds the rows instead of
            // adding duplicates.
            control.NavigationList.RemoveAll();
            foreach (Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight in taskFlyweights)
            {
                if (taskFlyweight.Active.DummyCode == null)
                    continue;

                System.Collections.Generic.List<BinaryFlyweight> worldFlyweights;
                Agent.SearchWorldsContainsNPC(taskFlyweight.Active.DummyCode, out worldFlyweights);

                foreach (BinaryFlyweight worldFlyweight in worldFlyweights)
                {
                    // Only the focused world adds rows. One row is added per matching entry, so a
                    // task whose search returns the focused world twice yields two rows.
                    if (focusWorld.Equals(worldFlyweight) == false)
                        continue;

                    UIBase.NObject.NList.UIListItem item = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                    NGameObject.NControl.NFieldMap.NavigationListItem uc_NavigationListItem = item.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                    uc_NavigationListItem.SelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                    uc_NavigationListItem.SelectButton.SetReturnKey(uc_NavigationListItem);

                    // The task's quest pair supplies the title shown next to the NPC code.
                    ClientLogic.Table.NXml.Quest.Flyweight flyweight = taskFlyweight.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
                    uc_NavigationListItem.SetQuestType(flyweight.Title, taskFlyweight.Active.DummyCode);
                }
            }
            control.NavigationList.Sort();
            control.NavigationList.ResetPosition();
            // The empty-state object is shown exactly when no rows were added.
            if (field.FieldMap.Control.NavigationList.ListItem.Count != 0)
                field.FieldMap.Control.NavigationListEmptySet.SetActive(false);
            else
                field.FieldMap.Control.NavigationListEmptySet.SetActive(true);
        }
    }
}
