/*
 * Guides the player's character to a target NPC/dummy placement or to a destination world. It
 * keeps a list of warps to take (`pathList`), a destination world (`toWorld`) and a target point
 * (`targetX`, `targetY`), and shows them through the HUD navigation arrow and goal marker. One of
 * the `Start` overloads fills this state. Each frame, `Update` watches for a world change, trims
 * or re-searches the path through `UpdatePath`, re-aims at the next portal or the target, and
 * closes with an arrival notice once the goal is reached. `Close` resets everything and is the
 * common exit for every failure.
 */
#region Usings

using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NFeature;
using Logic.NFeature.NResult;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NWorld;
using NGameProcess.NField.NFunction.NStrategy.NDummyType;
using NGameProcess.NField.NFunction.NUI;
using System.Collections.Generic;
using System;
using Swift.Infra;
using NGameProcess.NField.NFunction;
#endregion

namespace NGameObject.NObject.NField
{
    public class Navigation
    {
        /// <summary>
        /// Holds no state until a `Start` overload runs. `pathList` starts as an empty list, so
        /// `Clear` can run before any `Start`.
        /// </summary>
        public Navigation()
        {
        }

        public Agent TargetAgent
        {
            get
            {
                return targetAgent;
            }
        }

        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight TargetQuest
        {
            get
            {
                return targetQuest;
            }
        }

        public List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight > PathList
        {
            get
            {
                return pathList;
            }
        }

        public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight ToWorld
        {
            get
            {
                return toWorld;
            }
        }

        /// <summary>
        /// Set to true only after a `Start` overload fully succeeds, and set back to false only by
        /// `Close`. `Clear` on its own leaves it as it is.
        /// </summary>
        public bool Active
        {
            get;
            private set;
        }

        /// <summary>
        /// Navigates along a path the caller supplies, toward a dummy that must be placed in the
        /// path's final world. An empty list means the dummy is in the current world. The list
        /// object is kept by reference, and `UpdatePath` later removes entries from it and clears
        /// it. Returns false, without touching current state, when the path does not start in the
        /// current world or the dummy has no placement in the destination.
        /// </summary>
        public bool Start(List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight > pathList, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy)
        {
            if (null == pathList ||
                null == targetDummy)
            {
                return false;
            }

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight currentWorld = Logic.Static.Entity.User.Property.World.Flyweight;
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld = currentWorld;
            // The first warp must leave from the world the user stands in. The last warp's
            // destination, or the blocked portal's world, becomes `toWorld`.
            if (0 < pathList.Count)
            {
                if (pathList[0].FromPlace.Flyweight.World != currentWorld)
                {
                    return false;
                }

                Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warpFlyweight = pathList[pathList.Count - 1];
                toWorld = warpFlyweight.ToPlace.Flyweight.World;

                // 포탈이 막혀 있을 경우, 차단 당한 월드에 가주어야 한다.
                Logic.NTable.NFlyweight.NWorld.Place.Flyweight disablePlace = NGameProcess.NField.NFunction.Portal.CheckPortalToPlace(warpFlyweight);
                if (null != disablePlace)
                {
                    toWorld = disablePlace.World;
                }
            }

            bool isDummyInToWorld = false;
            // Scans only `toWorld`'s placement list. A dummy placed elsewhere rejects the request
            // before `Clear` runs, so an active navigation survives a bad request.
            foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrangeFlyweight in toWorld.ArrangeList)
            {
                if (arrangeFlyweight.Dummy == targetDummy)
                {
                    isDummyInToWorld = true;
                    break;
                }
            }

            if (false == isDummyInToWorld)
            {
                return false;
            }

            // `Clear` empties the list held until now before the new one is stored, and it hides
            // the arrow. The arrow is shown again just below.
            Clear();

            this.pathList = pathList;
            this.targetDummy = targetDummy;
            lastUpdateWorld = currentWorld;
            this.toWorld = toWorld;

            UIBase.NHud.NavigationArrow.LogicObject navigationArrow = Static.Instance.Field.PC.NavigationArrow;
            navigationArrow.SetActive(true);

            // The target point is computed only after `toWorld` and `pathList` are set, because
            // `SelectTargetPosition` picks between them.
            if (false == SelectTargetPosition())
            {
                Close();
                return false;
            }

            // The order matters here. `Active` and `toWorld` must be set before `RefreshArrow`
            // aims at `targetX`/`targetY`, and `SelectTargetAgent` may then replace the point with
            // a live agent's position.
            Active = true;
            SetDescription();
            RefreshArrow(true);
            SelectTargetAgent();

            NGameProcess.NField.NFunction.QuestAlarm.RefreshPassive();
            return true;
        }

        /// <summary>
        /// Navigates to the world at the end of a non-empty warp path, with no dummy. `Update`
        /// treats reaching `toWorld` as arrival.
        /// </summary>
        public bool Start(List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight > pathList)
        {
            if (null == pathList ||
                0 == pathList.Count)
            {
                return false;
            }

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight currentWorld = Logic.Static.Entity.User.Property.World.Flyweight;
            if (pathList[0].FromPlace.Flyweight.World != currentWorld)
            {
                return false;
            }

            Clear();

            this.pathList = pathList;
            lastUpdateWorld = currentWorld;

            UIBase.NHud.NavigationArrow.LogicObject navigationArrow = Static.Instance.Field.PC.NavigationArrow;
            navigationArrow.SetActive(true);

            Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warpFlyweight = pathList[pathList.Count - 1];
            toWorld = warpFlyweight.ToPlace.Flyweight.World;

            // 포탈이 막혀 있을 경우, 차단 당한 월드에 가주어야 한다.
            Logic.NTable.NFlyweight.NWorld.Place.Flyweight disablePlace = NGameProcess.NField.NFunction.Portal.CheckPortalToPlace(warpFlyweight);
            if (null != disablePlace)
            {
                toWorld = disablePlace.World;
            }

            if (false == SelectTargetPosition())
            {
                Close();
                return false;
            }

            Active = true;
            SetDescription();
            RefreshArrow(true);
            SelectTargetAgent();

            NGameProcess.NField.NFunction.QuestAlarm.RefreshPassive();
            return true;
        }

        /// <summary>
        /// Searches a path from the current world to wherever `targetDummy` is placed.
        /// `SearchDummy` fills the list that `Clear` just emptied and outputs the destination
        /// world. Any failure after `Clear` goes through `Close`, so earlier navigation is lost
        /// even when this call returns false.
        /// </summary>
        public bool Start(Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy)
        {
            if (null == targetDummy)
            {
                return false;
            }

            Clear();

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight currentWorld = Logic.Static.Entity.User.Property.World.Flyweight;

            this.targetDummy = targetDummy;
            lastUpdateWorld = currentWorld;

            UIBase.NHud.NavigationArrow.LogicObject navigationArrow = Static.Instance.Field.PC.NavigationArrow;
            navigationArrow.SetActive(true);

            if (false == NGameProcess.NField.NFunction.WorldGroup.SearchDummy(currentWorld, targetDummy, pathList, out toWorld, 100))
            {
                Close();
                return false;
            }

            if (false == SelectTargetPosition())
            {
                Close();
                return false;
            }

            Active = true;
            SetDescription();
            RefreshArrow(true);
            SelectTargetAgent();

            NGameProcess.NField.NFunction.QuestAlarm.RefreshPassive();
            return true;
        }

        /// <summary>
        /// Quest navigation does not call Clear and skips the null checks.
        /// A null pathList throws.
        /// </summary>
        public bool Start(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy, List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> pathList)
        {

            // Fields are overwritten directly, so values left over from a previous navigation,
            // such as `lastUpdateWorld`, `lastRide` and the arrow state, carry over.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight currentWorld = Logic.Static.Entity.User.Property.World.Flyweight;

            this.targetDummy = targetDummy;
            this.targetQuest = task;
            this.targetAgent = null;
             this.pathList = pathList;
            // With an empty path the target must be in the current world, so `toWorld` starts as
            // the current world.
            this.toWorld = currentWorld;

            if (0 < pathList.Count)
            {
                Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warpFlyweight = pathList[0];
                if (warpFlyweight.FromPlace.Flyweight.World != currentWorld)
                {
                    // Unlike the other overloads, a path from the wrong world closes navigation
                    // here instead of leaving it untouched.
                    Close();
                    return false;
                }

                Logic.NTable.NFlyweight.NWorld.Warp.Flyweight to_warpFlyweight = pathList[pathList.Count - 1];
                this.toWorld = to_warpFlyweight.ToPlace.Flyweight.World;

                // 포탈이 막혀 있을 경우, 차단 당한 월드에 가주어야 한다.
                Logic.NTable.NFlyweight.NWorld.Place.Flyweight disablePlace = NGameProcess.NField.NFunction.Portal.CheckPortalToPlace(to_warpFlyweight);
                if (null != disablePlace)
                {
                    this.toWorld = disablePlace.World;
                }
            }

            if (false == SelectTargetPosition())
            {
                Close();
                return false;
            }

            Active = true;
            SetDescription();
            RefreshArrow(true);
            SelectTargetAgent();

            NGameProcess.NField.NFunction.QuestAlarm.RefreshPassive();
            return true;
        }

        /// <summary>
        /// Forgets the cached live agent. `Update` calls `SelectTargetAgent` again while the user
        /// is in `toWorld` and the target is an NPC.
        /// </summary>
        public void ClearTargetAgent()
        {
            targetAgent = null;
        }

        /// <summary>
        /// Looks for a spawned agent of `targetDummy` and, if one is found, aims at its live
        /// position instead of the table placement. Only the first agent whose dummy matches is
        /// considered. If that agent is not an `Agent` or has not entered yet, the search stops
        /// without a result and is retried on a later `Update`.
        /// </summary>
        private void SelectTargetAgent()
        {
            if (null == targetDummy)
            {
                return;
            }

            foreach (KeyValuePair<uint, IAgent> it in Logic.NFeature.NAgent.Static.Container)
            {
                IAgent iAgent = it.Value;

                if (null == iAgent.Property.Dummy)
                {
                    continue;
                }

                if (targetDummy != iAgent.Property.Dummy.Flyweight)
                {
                    continue;
                }

                Agent agent = iAgent.Pair as Agent;
                if (null == agent)
                {
                    break;
                }

                if (false == agent.ActionNew.IsEnter)
                {
                    break;
                }

                targetAgent = agent;
                targetX = (int)targetAgent.ActionNew.Walker.Absolute.x;
                targetY = (int)targetAgent.ActionNew.Walker.Absolute.y;

                UIBase.NHud.NavigationGoal.LogicObject goalHud = Static.Instance.Field.World.NavigationGoalHud;

                // Only NPC targets get the goal marker, which sits 90 units above the agent with
                // its name plate off. For other dummy types the marker is hidden.
                if (targetDummy.Type is NGameProcess.NField.NFunction.NStrategy.NDummyType.NPC)
                {
                    goalHud.GameObject.SetActive(true);
                    goalHud.EnableNamePlate(false);
                    goalHud.Attach(targetAgent.gameObject, new UnityEngine.Vector3(0.0f, 90.0f, 0.0f));
                }
                else
                {
                    goalHud.GameObject.SetActive(false);
                }

                break;
            }
        }

        /// <summary>
        /// Picks the point the arrow aims at and resolves its height. In the destination world this
        /// is the dummy's placement X and terrain. In any other world it is the X and terrain of
        /// the first warp's departure place, and the goal marker is attached to the matching portal
        /// object. It then looks up that terrain in the player's terrain map and asks `FindY` for
        /// the Y at `targetX`. Returns false when there is no dummy in the destination world, no
        /// path elsewhere, or no terrain or Y.
        /// </summary>
        private bool SelectTargetPosition()
        {
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight currentWorld = Logic.Static.Entity.User.Property.World.Flyweight;

            UIBase.NHud.NavigationGoal.LogicObject goalHud = Static.Instance.Field.World.NavigationGoalHud;

            // The goal marker is hidden first, and only the portal branch below shows it again.
            // `SelectTargetAgent` re-shows it for NPC targets.
            goalHud.GameObject.SetActive(false);

            int terrainID = 0;

            if (currentWorld == toWorld)
            {
                if (null == targetDummy)
                {
                    return false;
                }

                foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrangeFlyweight in currentWorld.ArrangeList)
                {
                    if (arrangeFlyweight.Dummy != targetDummy)
                    {
                        continue;
                    }

                    // Only X and terrain come from the placement. Y is always recomputed from the
                    // terrain below.
                    targetX = arrangeFlyweight.X;
                    terrainID = arrangeFlyweight.Terrain;
                    break;
                }
            }
            else
            {
                if (0 == pathList.Count)
                {
                    return false;
                }

                Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warpFlyweight = pathList[0];
                targetX = warpFlyweight.FromPlace.Flyweight.X.Value;
                terrainID = warpFlyweight.FromPlace.Flyweight.Terrain.Value;

                // Looks for the portal object of the next warp among the current world's warp goal
                // places. If none matches, the point is still set but no marker is shown.
                foreach (var it in Static.Instance.Field.World.listWarpGoalPlace)
                {
                    if (it.Flyweight == warpFlyweight)
                    {
                        goalHud.GameObject.SetActive(true);
                        goalHud.EnableNamePlate(true);
                        goalHud.Attach(it.PortalObject.GameObject, new UnityEngine.Vector3(0.0f, 90.0f, 0.0f));
                        break;
                    }
                }
            }

            // A null walker terrain means there is nothing to look terrain IDs up in, so it
            // returns false. An exception while reading it is only logged to `Trace`.
            try
            {
                if (Static.Instance.Field.PC.ActionNew.Walker.Terrain == null)
                {
                    return false;
                }
            }
            catch (global::System.Exception e)
            {
                Trace.Breadcrumb("Terrain is null");
                Trace.Exception(e);
            }
            NPhysics.NMatrix.Terrain targetTerrain = Static.Instance.Field.PC.ActionNew.Walker.Terrain.Map.Get((ushort)terrainID);
            if (null == targetTerrain)
            {
                return false;
            }

            if (false == NPhysics.NMatrix.Static.Command.FindY(targetTerrain, targetX, out targetY))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets all target and path state and hides both the arrow and the goal marker. It
        /// empties the current list object in place, so a list passed in to `Start` is emptied as
        /// well. It leaves `Active`, `isStarForce` and `starForcePortalName` unchanged.
        /// </summary>
        private void Clear()
        {
            pathList.Clear();
            targetDummy = null;
            toWorld = null;
            lastUpdateWorld = null;
            targetX = 0;
            targetY = 0;
            lastRide = false;
            targetQuest = null;
            targetAgent = null;
            
            UIBase.NHud.NavigationArrow.LogicObject navigationArrow = Static.Instance.Field.PC.NavigationArrow;
            navigationArrow.SetActive(false);
            if (Static.Instance.Field.World.NavigationGoalHud.GameObject.activeInHierarchy)
            {
                Static.Instance.Field.World.NavigationGoalHud.GameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The single shutdown path used by every failure branch and by arrival.
        /// `QuestAlarm.RefreshPassive` is called last so quest alarms see `Active` already false.
        /// </summary>
        public void Close()
        {
            Clear();
            Active = false;

            UIBase.NHud.NavigationArrow.LogicObject navigationArrow = Static.Instance.Field.PC.NavigationArrow;
            navigationArrow.SetActive(false);

            NGameProcess.NField.NFunction.QuestAlarm.RefreshPassive();
        }

        /// <summary>
        /// Returns the atan2 direction from (x1,y1) to (x2,y2) in degrees, plus 90. Example: from
        /// (0,0) to (0,10), atan2(10,0) is 90°, so the result is 180. From (0,0) to (10,0) the
        /// result is 90.
        /// </summary>
        private float getAngle(int x1, int y1, int x2, int y2)
        {
            float dx = x2 - x1;
            float dy = y2 - y1;

            float radian = UnityEngine.Mathf.Atan2(dy, dx);
            float angle = radian * UnityEngine.Mathf.Rad2Deg;

            return angle + 90.0f;
        }

        /// <summary>
        /// Re-attaches the arrow above the player only on the first call or when riding state
        /// changes: 160 units up when riding, 110 otherwise. `lastRide` records which offset is in
        /// use.
        /// </summary>
        private void RefreshArrow(bool initialize)
        {
            UIBase.NHud.NavigationArrow.LogicObject navigationArrow = Static.Instance.Field.PC.NavigationArrow;

            Agent agent = Static.Instance.Field.PC;

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = agent.LogicAgent.Property.World.Flyweight;

            int x1 = (int)Static.Instance.Field.PC.ActionNew.Walker.Absolute.x;
            int y1 = (int)Static.Instance.Field.PC.ActionNew.Walker.Absolute.y;

            if (initialize || (lastRide != agent.IsRide))
            {
                lastRide = agent.IsRide;
                if (agent.IsRide)
                {
                    navigationArrow.Attach(agent.gameObject, new UnityEngine.Vector3(0.0f, 160.0f, 0.0f));
                }
                else
                {
                    navigationArrow.Attach(agent.gameObject, new UnityEngine.Vector3(0.0f, 110.0f, 0.0f));
                }
            }

            // When the player stands exactly on the target, the previous rotation is kept. The
            // angle is measured from one unit above the player's Y.
            if (x1 != targetX ||
                y1 != targetY)
            {
                navigationArrow.LocalEulerAngles = new UnityEngine.Vector3(0.0f, 0.0f, getAngle(x1, y1 + 1, targetX, targetY));
            }

            Field field = Static.Instance.Field;
            // The close button is hidden while world navigation control or quest navigation owns
            // this navigation, so the user cannot cancel it from the arrow.
            if (agent.LogicAgent.Property.Control.NavigateWorld || field.QuestNavigation.IsPlaying)
            {
                navigationArrow.EnableCloseButton = false;
            }
            else
            {
                navigationArrow.EnableCloseButton = true;
            }
        }

        /// <summary>
        /// Builds the arrow caption. It uses the target dummy's localized name, or the destination
        /// world's name when there is no dummy. A star force field map replaces it with its portal
        /// name.
        /// </summary>
        private void SetDescription()
        {
            UIBase.NHud.NavigationArrow.LogicObject navigationArrow = Static.Instance.Field.PC.NavigationArrow;

            string strMessage = string.Empty;

            if (targetDummy != null)
            {
                ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight cliDummyFlyweight = targetDummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                strMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(cliDummyFlyweight.Language);
            }
            else
            {
                ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight cliWorldFlyweight = toWorld.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                strMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(cliWorldFlyweight.WorldName);
            }

            Field field = Static.Instance.Field;
            if (null == field)
            {
                navigationArrow.Description = strMessage;
                return;
            }

            // Without a field map, the star force values cached from the last call that had one
            // are reused.
            if (null == field.FieldMap)
            {
                if (isStarForce)
                {
                    strMessage = starForcePortalName;
                }

                navigationArrow.Description = strMessage;
                return;
            }

            isStarForce = field.FieldMap.IsStarForce;
            starForcePortalName = field.FieldMap.StarForcePortalName;

            if (isStarForce)
            {
                strMessage = starForcePortalName;
            }

            navigationArrow.Description = strMessage;
        }

        /// <summary>
        /// Called after the player changes world. Reaching `toWorld` empties the path. Otherwise it
        /// drops the warp just taken, and it re-searches from the current world when the remaining
        /// path is empty or does not start here. Example: with path [A→B, B→C], entering B leaves
        /// [B→C] and no search runs. Entering D instead fails the check, so `SearchPath` rebuilds
        /// the path from D to `toWorld`.
        /// </summary>
        private bool UpdatePath()
        {
            Agent agent = Static.Instance.Field.PC;

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight currentFlyweight = agent.LogicAgent.Property.World.Flyweight;
            if (currentFlyweight == toWorld)
            {
                pathList.Clear();
                return true;
            }

            if (0 < pathList.Count)
            {
                pathList.RemoveAt(0);
            }

            if (0 == pathList.Count || pathList[0].FromPlace.Flyweight.World != currentFlyweight)
            {
                pathList.Clear();
                return NGameProcess.NField.NFunction.WorldGroup.SearchPath(currentFlyweight, toWorld, pathList, 100);
            }

            return true;
        }

        public void NotifyArrive()
        {
            SystemMessage.Notify("Navigation_Arrive");
        }

        public void NotifySearchFail()
        {
            SystemMessage.Notify("Navigation_SearchFail");
        }

        /// <summary>
        /// Follows quest progress. It refreshes `targetQuest` to the entry with the same
        /// `QuestIndex`, first from the completed list and then from the started list, so a match
        /// in the started list wins. It then asks the quest for its current target dummy. An
        /// unchanged target does nothing, and a null target closes navigation. A new target drops
        /// the cached agent and re-searches the path from the current world, closing on any
        /// failure.
        /// </summary>
        public void UpdateQuest()
        {
            if (null == targetQuest)
            {
                return;
            }

            Field field = Static.Instance.Field;

            foreach (Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task in field.Quest.CompleteList)
            {
                if (task.QuestIndex == targetQuest.QuestIndex)
                {
                    targetQuest = task;
                    break;
                }
            }

            foreach (Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task in field.Quest.StartList)
            {
                if (task.QuestIndex == targetQuest.QuestIndex)
                {
                    targetQuest = task;
                    break;
                }
            }

            Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight quest_targetDummy = NGameProcess.NField.NFunction.Quest.SearchTarget(targetQuest);
            if (targetDummy == quest_targetDummy)
            {
                return;
            }

            if (null == quest_targetDummy)
            {
                Close();
                return;
            }

            targetDummy = quest_targetDummy;
            targetAgent = null;

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight currentWorld = Logic.Static.Entity.User.Property.World.Flyweight;
            if (false == NGameProcess.NField.NFunction.WorldGroup.SearchDummy(currentWorld, quest_targetDummy, pathList, out toWorld, 100))
            {
                Close();
                return;
            }

            if (false == SelectTargetPosition())
            {
                Close();
                return;
            }

            SetDescription();
        }

        /// <summary>
        /// Per-frame driver. It does nothing until a navigation has set `toWorld` and the player
        /// has entered the world. A world change runs path update, target re-selection and caption
        /// refresh, in that order. Afterward it checks for arrival and keeps the arrow visible and
        /// aimed.
        /// </summary>
        public void Update()
        {
            UIBase.NHud.NavigationArrow.LogicObject navigationArrow = Static.Instance.Field.PC.NavigationArrow;
            if (null == navigationArrow)
            {
                return;
            }

            if (null == toWorld)
            {
                return;
            }

            Agent agent = Static.Instance.Field.PC;
            if (false == agent.ActionNew.IsEnter)
            {
                return;
            }

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight currentWorld = agent.LogicAgent.Property.World.Flyweight;
            if (currentWorld != lastUpdateWorld)
            {
                // 길을 찾는다.
                if (false == UpdatePath())
                {
                    // A failed search in a world whose emigrater type is "QuestField" closes
                    // without the search-failure message.
                    if (false == string.Equals(toWorld.Emigrater.Type.Type, "QuestField"))
                    {
                        NotifySearchFail();
                    }
                    Close();
                    return;
                }

                // 월드에 최종 path가 있다. 최종 path안에서 목표위치를 확인하자.
                if (null != targetDummy || 0 < pathList.Count)
                {
                    if (false == SelectTargetPosition())
                    {
                        if (false == string.Equals(toWorld.Emigrater.Type.Type, "QuestField"))
                        {
                            NotifySearchFail();
                        }
                        Close();
                        return;
                    }
                }

                SetDescription();
            }

            // Recorded only after a successful refresh or when the world is unchanged. Failure
            // branches return through `Close` before this line.
            lastUpdateWorld = currentWorld;

            // 지금 서 있는 위치가 월드 출구인가?
            if (currentWorld == toWorld)
            {
                // 마지막 지역이다.
                if (null == targetDummy)
                {
                    // Without a dummy, arriving in the destination world is the goal. It is not
                    // announced or closed while world navigation control is on.
                    if (false == Logic.Static.Entity.User.Property.Control.NavigateWorld)
                    {
                        NotifyArrive();
                        Close();
                    }
                    return;
                }

                // For non-NPC dummies, entering their world counts as arrival, and quest
                // navigation keeps it open.
                if (false == (targetDummy.Type is NGameProcess.NField.NFunction.NStrategy.NDummyType.NPC))
                {
                    if (false == Logic.Static.Entity.User.Property.Control.NavigateWorld &&
                        false == Static.Instance.Field.QuestNavigation.IsPlaying)
                    {
                        NotifyArrive();
                        Close();
                    }
                    return;
                }

                float dx = targetX - agent.ActionNew.Walker.Absolute.x;
                float dy = targetY - agent.ActionNew.Walker.Absolute.y;
                double distance = Math.Sqrt((dx * dx) + (dy * dy));
                // NPC targets need the player within 16 units of `targetX`/`targetY`. Example:
                // offsets 9 and 12 give a distance of 15, which counts as arrived. Arrival for a
                // quest with a found agent opens that agent's quest dialog before closing.
                if (16.0 > distance)
                {
                    if (false == Logic.Static.Entity.User.Property.Control.NavigateWorld)
                    {
                        NotifyArrive();

                        if (null != TargetQuest &&
                            null != TargetAgent)
                        {
                            NGameProcess.NField.NFunction.QuestDialog.Open(TargetAgent.LogicAgent, true);
                        }

                        Close();
                    }

                    return;
                }

                if (null == targetAgent)
                {
                    SelectTargetAgent();
                }
            }

            // While the player stands at the warp gate of the next warp in the path, the arrow is
            // hidden instead of pointing at the gate.
            if ((null != Static.Instance.Field.PC.warpgate) && (pathList.Count > 0))
            {
                Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warpFlyweight = Logic.NTable.NFlyweight.NWorld.Warp.Static.Instance.Container.SearchCode(Static.Instance.Field.PC.warpgate.warpgateName);
                if ((warpFlyweight != null) && (warpFlyweight == pathList[0]))
                {
                    navigationArrow.SetActive(false);
                    return;
                }
            }
            navigationArrow.SetActive(true);

            RefreshArrow(false);
        }

        /// <summary>
        /// Destination world. While it is null, `Update` does nothing.
        /// </summary>
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;
        /// <summary>
        /// World seen by the previous `Update`. A difference means the player changed world.
        /// </summary>
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight lastUpdateWorld;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy;
        private Agent targetAgent;

        private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight targetQuest;

        /// <summary>
        /// Remaining warps. The warp at index 0 is always the next one to take from the current
        /// world.
        /// </summary>
        private List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> pathList = new List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight>();
        /// <summary>
        /// `targetX` and `targetY` are the point the arrow aims at. Y comes from `FindY` on the
        /// target terrain, or from the live agent's position.
        /// </summary>
        private int targetX;
        private int targetY;
        /// <summary>
        /// Riding state used the last time the arrow was attached, so the attachment height can
        /// follow mounting.
        /// </summary>
        private bool lastRide;
        /// <summary>
        /// Star force flag and portal name cached from the last field map seen, reused while no
        /// field map exists.
        /// </summary>
        private bool isStarForce;
        private string starForcePortalName = string.Empty;
    }
}
