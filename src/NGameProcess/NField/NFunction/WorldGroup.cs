/*
 * Finds routes between worlds for navigation. A breadth-first search starts from a given world and
 * looks for one of three things: a target world, a world whose arrange list holds a given dummy,
 * or a world holding a non-boss monster within a level window around the player's level. Each
 * search grows a tree of Link nodes through two alternating frontier lists and a visited
 * dictionary, following each world's AllowWorldList and the warps that the portal check redirects
 * to another place. When a node matches, SelectLink walks its prev chain back to the start and
 * turns each hop into a warp, writing them in travel order. CanUseNavigation gates every
 * successful result, and the searches read shared game state: the current field, the user's world
 * property and level, and the agent container.
 */
using System;
using System.Collections.Generic;

using NGameObject.NObject;
using Logic.NTable;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NFeature.NProperty;


namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// Holds no state of its own; every call builds its own frontier lists and visited set, so
    /// calls share nothing except the game state they read.
    /// </summary>
    public static class WorldGroup
    {
        /// <summary>
        /// Node of the search tree: one world reached during a search and the node it was reached
        /// from, so a found node can be traced back to the start.
        /// </summary>
        private class Link
        {
            public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
            /// <summary>
            /// Parent node; null only on the root built for the start world, which is where
            /// SelectLink stops walking.
            /// </summary>
            public Link prev;

            public Link(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world)
            {
                this.world = world;
                this.prev = null;
            }
        }

        /// <summary>
        /// Turns the chain ending at link into warps. For each hop from link.prev.world to
        /// link.world it appends the first warp in the parent world's WarpList whose effective
        /// destination lies in link.world, then reverses the list so it runs from the start
        /// outward. Returns false when the warp leaving the user's current world is blocked by a
        /// warp goal recorded as unvisited; warps added before that stay in warpList, unreversed.
        /// </summary>
        private static bool SelectLink(Link link, List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> warpList)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Logic.NFeature.NProperty.World world = Logic.Static.Entity.User.Property.World;
            while (link.prev != null)
            {
                foreach (Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp in link.prev.world.WarpList)
                {
                    // Destination as stored in the warp's table; replaced below when the portal
                    // check yields a place.
                    Logic.NTable.NFlyweight.NWorld.Place.Flyweight toPlace = warp.ToPlace.Flyweight;

                    // A non-null result from the portal check takes precedence over the stored
                    // destination, so a redirected warp is matched by where it actually leads.
                    Logic.NTable.NFlyweight.NWorld.Place.Flyweight checkPortal = Portal.CheckPortalToPlace(warp);
                    if (checkPortal != null)
                    {
                        toPlace = checkPortal;
                    }

                    // A warp with no destination at all cannot carry a hop and is passed over.
                    if (toPlace == null)
                    {
                        continue;
                    }

                    // Only the first warp whose destination is in the child world is used; the
                    // break below stops looking at later warps for this hop.
                    if (toPlace.World == link.world)
                    {
                        // 공간의 이동 비용을 사용하고 있다면
                        if (warp.FromPlace.Flyweight.World == world.Flyweight)
                        {
                            // check cost
                            foreach (var goal in field.World.listWarpGoalPlace)
                            {
                                bool isVisited;

                                // A goal with no record in WarpTree is ignored here, and only a
                                // record holding false blocks the route. This differs from
                                // CanUseNavigation, which treats a missing record as unvisited.
                                if (world.WarpTree.TryGetValue((int)goal.Flyweight.Index.Value, out isVisited))
                                {
                                    if (false == isVisited)
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        warpList.Add(warp);
                        break;
                    }
                }
                // Moves one hop toward the root; the loop stops at the root, whose prev is null,
                // so a chain of n nodes yields at most n-1 warps.
                link = link.prev;
            }

            // 지나가는 Field 개체 목록 정리
            if (0 < warpList.Count)
            {
                // Warps were collected from the target back toward the start, and reversing puts
                // them in travel order. Example: a path A to B to C is collected as [warp B to C,
                // warp A to B] and becomes [warp A to B, warp B to C].
                warpList.Reverse();
            }

            return true;
        }

        /// <summary>
        /// Decides whether navigation may run between two worlds. Both worlds must have an
        /// Emigrater type of MultiField, SingleField or QuestField. Leaving the quest field the
        /// player is in for another world also needs every warp goal place to be recorded as
        /// visited. When those tests pass, the start world's own CanUseNavigation flag is the
        /// answer; the target's flag is never read.
        /// </summary>
        public static bool CanUseNavigation(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld)
        {
            // Navigation 사용하려면 Multi Field, Single Field
            if (fromWorld.Emigrater.Type.Type != "MultiField" && fromWorld.Emigrater.Type.Type != "SingleField" && fromWorld.Emigrater.Type.Type != "QuestField")
            {
                return false;
            }

            // Same type test for the target world; a target of any other type gives false,
            // whatever the start world allows.
            if (toWorld.Emigrater.Type.Type != "MultiField" && toWorld.Emigrater.Type.Type != "SingleField" && toWorld.Emigrater.Type.Type != "QuestField")
            {
                return false;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The goal check applies only when fromWorld is the world of the field currently
            // loaded and the target is a different world, so moving within the same quest field
            // skips it.
            if (fromWorld.Emigrater.Type.Type == "QuestField" && field.World.Flyweight.Logic == fromWorld && fromWorld != toWorld)
            {
                Logic.NFeature.NProperty.World world = Logic.Static.Entity.User.Property.World;

                foreach (var goal in field.World.listWarpGoalPlace)
                {
                    bool isVisited = false;

                    // TryGetValue leaves isVisited false when the goal has no record, so an
                    // unrecorded goal blocks navigation just like one recorded as unvisited. An
                    // empty goal list passes.
                    world.WarpTree.TryGetValue((int)goal.Flyweight.Index.Value, out isVisited);

                    if (false == isVisited)
                    {
                        return false;
                    }
                }
            }

            return fromWorld.CanUseNavigation;
        }

        /// <summary>
        /// Finds the fewest-hop route from fromWorld to toWorld and fills warpList with the warps
        /// to take, in order. Returns false in any of these cases: a gate check fails, both worlds
        /// are the same, no route exists within maxDepth levels, or SelectLink rejects the route.
        /// </summary>
        public static bool SearchPath(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld, List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> warpList, byte maxDepth = 100)
        {
            // Player 기준
            if (!Portal.CanUsePortalFromToPlace(fromWorld, toWorld))
            {
                return false;
            }

            if( false == CanUseNavigation(fromWorld, toWorld) )
            {
                return false;
            }

            // The list is cleared only after both gate checks pass, so an early false leaves the
            // caller's list as it was. From here on, a false result leaves the list either empty
            // or holding whatever SelectLink added before failing.
            warpList.Clear();

            // Same start and target yields false with an empty list, even though no travel is
            // needed.
            if (fromWorld == toWorld)
            {
                return false;
            }

            // Two frontiers alternate roles. Nodes of one level are expanded into the other, then
            // the first list is cleared and the roles swap, so each half of the while body handles
            // one depth level.
            List<Link> linkList1 = new List<Link>();
            List<Link> linkList2 = new List<Link>();

            // Worlds already expanded, keyed by Index; a candidate whose Index is present is not
            // enqueued again, which stops the search from cycling.
            Dictionary<ushort, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight> visitedWorldList = new Dictionary<ushort, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight>();
            linkList1.Add( new Link( fromWorld ) );
            visitedWorldList.Add(fromWorld.Index, fromWorld);

            // Depth counter: level d is examined only while d < maxDepth. With the default 100,
            // levels 0 to 99 are searched; with maxDepth 1 only the start world is examined, and
            // since it cannot equal toWorld here the result is false.
            int i = 0;
            Link findLink = null;

            while( i < maxDepth)
            {
                foreach (Link link in linkList1)
                {
                    // The goal test runs when a node is taken from the frontier. The first match
                    // is therefore at the smallest depth, and within a level the earliest-enqueued
                    // node wins.
                    if (link.world == toWorld)
                    {
                        findLink = link;
                        break;
                    }

                    // A world enters the visited set when it is expanded, not when it is enqueued.
                    // Two parents in one level can therefore both enqueue the same world, and each
                    // copy is expanded in turn.
                    if (false == visitedWorldList.ContainsKey(link.world.Index))
                    {
                        visitedWorldList.Add(link.world.Index, link.world);
                    }

                    // Direct neighbours come from AllowWorldList, filtered by the visited set and
                    // by the portal check between the two worlds.
                    foreach ( Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight allowWorld in link.world.AllowWorldList )
                    {
                        if( visitedWorldList.ContainsKey(allowWorld.Index) )
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, allowWorld))
                        {
                            continue;
                        }

                        Link nextLink = new Link(allowWorld);
                        nextLink.prev = link;

                        linkList2.Add(nextLink);
                    }

                    // A warp adds a neighbour only when the portal check returns a place different
                    // from the warp's stored destination; the world of that redirected place is
                    // then treated like an allowed world.
                    foreach ( Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp in link.world.WarpList)
                    {
                        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight checkFlyweight = null;

                        {
                            Logic.NTable.NFlyweight.NWorld.Place.Flyweight toPlace = Portal.CheckPortalToPlace(warp);

                            if (toPlace != null && warp.ToPlace.Flyweight.Equals(toPlace) == false)
                            {
                                checkFlyweight = toPlace.World;
                            }
                        }

                        if (checkFlyweight == null)
                        {
                            continue;
                        }

                        if (visitedWorldList.ContainsKey(checkFlyweight.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, checkFlyweight))
                        {
                            continue;
                        }

                        Link nextLink = new Link(checkFlyweight);
                        nextLink.prev = link;

                        if( linkList2.Contains(nextLink) )
                        {
                            nextLink = null;
                        }
                        else
                        {
                            linkList2.Add(nextLink);
                        }
                    }
                }

                // The level just expanded is dropped. The search ends on a match or when the next
                // level is empty, meaning no unvisited reachable world is left.
                linkList1.Clear();
                if (null != findLink || linkList2.Count == 0)
                {
                    break;
                }

                // Second depth check in the middle of a pass, because each pass expands two
                // levels; without it, an odd maxDepth would examine one level too many (maxDepth 1
                // would reach level 1).
                ++i;
                if (i >= maxDepth)
                {
                    break;
                }

                // Mirror of the half above with the lists swapped: nodes of linkList2 are tested
                // and expanded into linkList1.
                foreach (Link link in linkList2)
                {
                    if (link.world == toWorld)
                    {
                        findLink = link;
                        break;
                    }

                    if (false == visitedWorldList.ContainsKey(link.world.Index))
                    {
                        visitedWorldList.Add(link.world.Index, link.world);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight allowWorld in link.world.AllowWorldList)
                    {
                        if (visitedWorldList.ContainsKey(allowWorld.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, allowWorld))
                        {
                            continue;
                        }

                        Link nextLink = new Link(allowWorld);
                        nextLink.prev = link;
                        linkList1.Add(nextLink);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp in link.world.WarpList)
                    {
                        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight checkFlyweight = null;

                        {
                            Logic.NTable.NFlyweight.NWorld.Place.Flyweight toPlace = Portal.CheckPortalToPlace(warp);

                            if (toPlace != null && warp.ToPlace.Flyweight.Equals(toPlace) == false)
                            {
                                checkFlyweight = toPlace.World;
                            }
                        }

                        if (checkFlyweight == null)
                        {
                            continue;
                        }

                        if (visitedWorldList.ContainsKey(checkFlyweight.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, checkFlyweight))
                        {
                            continue;
                        }

                        Link nextLink = new Link(checkFlyweight);
                        nextLink.prev = link;

                        if (linkList1.Contains(nextLink))
                        {
                            nextLink = null;
                        }
                        else
                        {
                            linkList1.Add(nextLink);
                        }
                    }
                }

                linkList2.Clear();
                if (null != findLink || linkList1.Count == 0)
                {
                    break;
                }

                ++i;
            }

            // The working lists are cleared before returning; findLink still holds its own prev
            // chain, so SelectLink can walk it afterwards.
            linkList1.Clear();
            linkList2.Clear();
            visitedWorldList.Clear();

            if (null == findLink)
            {
                return false;
            }

            // Converts the node chain into warps; this can still fail on an unvisited warp goal
            // even though a route was found.
            if (false == SelectLink(findLink, warpList))
            {
                return false;
            }

            return true;
        }

        // from Field에서 dummyFlyweight를 가진 Dummy가 start 되어 있는 Field로 이루어진 워프정보 리턴
        public static bool SearchDummy(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight, List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> warpList, out Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld, byte maxDepth = 100)
        {
            // Player 기준
            ushort fromPlayerLv = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            // Looks for the nearest world whose ArrangeList places dummyFlyweight, and reports it
            // in toWorld. When warpList is not null, it also fills the warps to reach it. Unlike
            // SearchPath there are no gate checks before searching; each success path returns
            // CanUseNavigation between fromWorld and the found world, so toWorld can be set while
            // the method returns false. toWorld stays null when nothing is found.
            toWorld = null;

            // warpList may be null; such callers learn only the target world, and warp selection
            // is skipped.
            if(null != warpList)
            {
                warpList.Clear();
            }

            // The start world is checked first, so a dummy already here returns at once with an
            // empty warp list.
            foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrange in fromWorld.ArrangeList)
            {
                if (arrange.Dummy == dummyFlyweight)
                {
                    toWorld = fromWorld;
                    return CanUseNavigation(fromWorld, toWorld);
                }
            }

            // Quest 에서 몬스터를 지정하지 않은 케이스 검사
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // When the player is currently in fromWorld and it is a QuestField, a loaded agent
            // carrying dummyFlyweight also counts as a match in fromWorld. Agents are consulted
            // only for this world, never for worlds found by the search below.
            if (field.World.Flyweight.Logic == fromWorld && fromWorld.Emigrater.Type.Type == "QuestField")
            {
                // Agent Object 중 검색해서 찾는다.
                foreach (var pair in Logic.NFeature.NAgent.Static.Container)
                {
                    // Agents without a dummy are skipped before their Flyweight is read.
                    if (null == pair.Value.Property.Dummy)
                    {
                        continue;
                    }

                    if (pair.Value.Property.Dummy.Flyweight == dummyFlyweight)
                    {
                        toWorld = fromWorld;
                        return CanUseNavigation(fromWorld, toWorld);
                    }
                }
            }

            // Same two-list breadth-first search as SearchPath; only the goal test differs,
            // matching a world whose ArrangeList holds the dummy. The start world is tested again
            // at level 0 but cannot match there, having been checked above.
            List<Link> linkList1 = new List<Link>();
            List<Link> linkList2 = new List<Link>();

            Dictionary<ushort, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight> visitedWorldList = new Dictionary<ushort, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight>();
            linkList1.Add(new Link(fromWorld));
            visitedWorldList.Add(fromWorld.Index, fromWorld);

            int i = 0;
            Link findLink = null;

            while (i < maxDepth)
            {
                foreach (Link link in linkList1)
                {
                    // The break inside this loop leaves only the arrange loop, so the findLink
                    // check after it is what stops the level loop as well.
                    foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrange in link.world.ArrangeList)
                    {
                        if (arrange.Dummy == dummyFlyweight)
                        {
                            findLink = link;
                            break;
                        }
                    }

                    if( null != findLink )
                    {
                        break;
                    }

                    if (false == visitedWorldList.ContainsKey(link.world.Index))
                    {
                        visitedWorldList.Add(link.world.Index, link.world);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight allowWorld in link.world.AllowWorldList)
                    {
                        if (visitedWorldList.ContainsKey(allowWorld.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, allowWorld))
                        {
                            continue;
                        }

                        Link nextLink = new Link(allowWorld);
                        nextLink.prev = link;

                        linkList2.Add(nextLink);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp in link.world.WarpList)
                    {
                        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight checkFlyweight = null;

                        {
                            Logic.NTable.NFlyweight.NWorld.Place.Flyweight toPlace = Portal.CheckPortalToPlace(warp);

                            if (toPlace != null && warp.ToPlace.Flyweight.Equals(toPlace) == false)
                            {
                                checkFlyweight = toPlace.World;
                            }
                        }

                        if (checkFlyweight == null)
                        {
                            continue;
                        }

                        if (visitedWorldList.ContainsKey(checkFlyweight.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, checkFlyweight))
                        {
                            continue;
                        }

                        Link nextLink = new Link(checkFlyweight);
                        nextLink.prev = link;

                        if (linkList2.Contains(nextLink))
                        {
                            nextLink = null;
                        }
                        else
                        {
                            linkList2.Add(nextLink);
                        }
                    }
                }

                linkList1.Clear();
                if (null != findLink || linkList2.Count == 0)
                {
                    break;
                }

                ++i;
                if (i >= maxDepth)
                {
                    break;
                }

                // Mirror half: linkList2 is tested and expanded into linkList1.
                foreach (Link link in linkList2)
                {
                    foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrange in link.world.ArrangeList)
                    {
                        if (arrange.Dummy == dummyFlyweight)
                        {
                            findLink = link;
                            break;
                        }
                    }

                    if (null != findLink)
                    {
                        break;
                    }

                    if (false == visitedWorldList.ContainsKey(link.world.Index))
                    {
                        visitedWorldList.Add(link.world.Index, link.world);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight allowWorld in link.world.AllowWorldList)
                    {
                        if (visitedWorldList.ContainsKey(allowWorld.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, allowWorld))
                        {
                            continue;
                        }

                        Link nextLink = new Link(allowWorld);
                        nextLink.prev = link;
                        linkList1.Add(nextLink);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp in link.world.WarpList)
                    {
                        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight checkFlyweight = null;

                        {
                            Logic.NTable.NFlyweight.NWorld.Place.Flyweight toPlace = Portal.CheckPortalToPlace(warp);

                            if (toPlace != null && warp.ToPlace.Flyweight.Equals(toPlace) == false)
                            {
                                checkFlyweight = toPlace.World;
                            }
                        }

                        if (checkFlyweight == null)
                        {
                            continue;
                        }

                        if (visitedWorldList.ContainsKey(checkFlyweight.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, checkFlyweight))
                        {
                            continue;
                        }

                        Link nextLink = new Link(checkFlyweight);
                        nextLink.prev = link;

                        if (linkList1.Contains(nextLink))
                        {
                            nextLink = null;
                        }
                        else
                        {
                            linkList1.Add(nextLink);
                        }
                    }
                }

                linkList2.Clear();
                if (null != findLink || linkList1.Count == 0)
                {
                    break;
                }

                ++i;
            }

            linkList1.Clear();
            linkList2.Clear();
            visitedWorldList.Clear();

            if (null == findLink)
            {
                return false;
            }

            // With no list to fill, the route is not converted, so the warp goal check inside
            // SelectLink never runs and only CanUseNavigation decides.
            if (null == warpList)
            {
                toWorld = findLink.world;
                return CanUseNavigation(fromWorld, toWorld);
            }

            if ( false == SelectLink(findLink, warpList))
            {
                return false;
            }

            // toWorld is set only after SelectLink succeeds, so a rejected route leaves it null.
            toWorld = findLink.world;

            return CanUseNavigation(fromWorld, toWorld);
        }

        /// <summary>
        /// Accepts a dummy only if three things hold: it has a monster, that monster is not of
        /// grade Boss in the paired ClientLogic table, and its level lies between levelcapMinus
        /// below and levelcapPlus above the player's level, both ends included.
        /// </summary>
        private static bool checkMonsterLevelCap( Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight, int levelcapMinus, int levelcapPlus)
        {
            if (dummyFlyweight.Monster.Null)
            {
                return false;
            }

            // The Boss grade is read from the paired ClientLogic flyweight, while the level below
            // is read from this one.
            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = dummyFlyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

            if (!dummy.Monster.Null)
            {
                if (dummy.Monster.Grade.Equals("Boss"))
                {
                    return false;
                }
            }

            ushort currentPlayerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            int currentMonsterLevel = dummyFlyweight.Monster.Level;

            // The ushort player level is promoted to int, so the window can go below zero without
            // wrapping. Example: player level 30, levelcapMinus 5 and levelcapPlus 3 accept
            // monster levels 25 to 33, and reject 24 or 34. With player level 2 and levelcapMinus
            // 5, the lower bound is -3.
            if (currentMonsterLevel < currentPlayerLevel - levelcapMinus || currentMonsterLevel > currentPlayerLevel + levelcapPlus)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Like SearchDummy, but the target is any dummy passing checkMonsterLevelCap, and the
        /// first one found is returned in targetDummy along with its world. Order decides which
        /// dummy wins: first the start world's arrange order, then agents in container enumeration
        /// order, then breadth-first level and frontier order, and finally arrange order within a
        /// world.
        /// </summary>
        public static bool SearchLevelCapDummy(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld, int levelcapMinus, int levelcapPlus, List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> warpList, out Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld, out Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy,byte maxDepth = 100)
        {
            ushort fromPlayerLv = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            // Both outputs stay null when nothing passes. For matches outside fromWorld,
            // targetDummy is set before SelectLink runs, so a rejected route returns false with
            // targetDummy set and toWorld null.
            toWorld = null;
            targetDummy = null;

            if (null != warpList)
            {
                warpList.Clear();
            }

            // The first arrange entry passing the cap test ends the search in the start world;
            // failing entries are skipped.
            foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrange in fromWorld.ArrangeList)
            {
                if (false == checkMonsterLevelCap(arrange.Dummy, levelcapMinus, levelcapPlus))
                {
                    continue;
                }

                targetDummy = arrange.Dummy;
                toWorld = fromWorld;
                return CanUseNavigation(fromWorld, toWorld);
            }

            // Quest 에서 몬스터를 지정하지 않은 케이스 검사
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Same quest-field agent lookup as in SearchDummy, using the cap test instead of
            // identity; the first passing agent wins.
            if (field.World.Flyweight.Logic == fromWorld && fromWorld.Emigrater.Type.Type == "QuestField")
            {
                // Agent Object 중 검색해서 찾는다.
                foreach (var pair in Logic.NFeature.NAgent.Static.Container)
                {
                    if (null == pair.Value.Property.Dummy)
                    {
                        continue;
                    }

                    // An agent's dummy can fail for having no monster, for being a boss, or for a
                    // level outside the window.
                    if (false == checkMonsterLevelCap(pair.Value.Property.Dummy.Flyweight, levelcapMinus, levelcapPlus))
                    {
                        continue;
                    }

                    targetDummy = pair.Value.Property.Dummy.Flyweight;
                    toWorld = fromWorld;
                    return CanUseNavigation(fromWorld, toWorld);
                }
            }

            // Same breadth-first search as SearchDummy, with the level-cap test as the goal; the
            // start world is re-tested at level 0 without effect.
            List<Link> linkList1 = new List<Link>();
            List<Link> linkList2 = new List<Link>();

            Dictionary<ushort, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight> visitedWorldList = new Dictionary<ushort, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight>();
            linkList1.Add(new Link(fromWorld));
            visitedWorldList.Add(fromWorld.Index, fromWorld);

            int i = 0;
            Link findLink = null;

            while (i < maxDepth)
            {
                foreach (Link link in linkList1)
                {
                    // Scans this world's arrange list for the first passing dummy; its break
                    // leaves only this inner loop, hence the findLink check after it.
                    foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrange in link.world.ArrangeList)
                    {
                        if (false == checkMonsterLevelCap(arrange.Dummy, levelcapMinus, levelcapPlus))
                        {
                            continue;
                        }

                        targetDummy = arrange.Dummy;
                        findLink = link;
                        break;
                    }

                    if (null != findLink)
                    {
                        break;
                    }

                    if (false == visitedWorldList.ContainsKey(link.world.Index))
                    {
                        visitedWorldList.Add(link.world.Index, link.world);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight allowWorld in link.world.AllowWorldList)
                    {
                        if (visitedWorldList.ContainsKey(allowWorld.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, allowWorld))
                        {
                            continue;
                        }

                        Link nextLink = new Link(allowWorld);
                        nextLink.prev = link;

                        linkList2.Add(nextLink);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp in link.world.WarpList)
                    {
                        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight checkFlyweight = null;

                        {
                            Logic.NTable.NFlyweight.NWorld.Place.Flyweight toPlace = Portal.CheckPortalToPlace(warp);

                            if (toPlace != null && warp.ToPlace.Flyweight.Equals(toPlace) == false)
                            {
                                checkFlyweight = toPlace.World;
                            }
                        }

                        if (checkFlyweight == null)
                        {
                            continue;
                        }

                        if (visitedWorldList.ContainsKey(checkFlyweight.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, checkFlyweight))
                        {
                            continue;
                        }

                        Link nextLink = new Link(checkFlyweight);
                        nextLink.prev = link;

                        if (linkList2.Contains(nextLink))
                        {
                            nextLink = null;
                        }
                        else
                        {
                            linkList2.Add(nextLink);
                        }
                    }
                }

                linkList1.Clear();
                if (null != findLink || linkList2.Count == 0)
                {
                    break;
                }

                // Second depth check in the middle of a pass, as in SearchPath, so an odd maxDepth
                // does not examine an extra level.
                ++i;
                if (i >= maxDepth)
                {
                    break;
                }

                foreach (Link link in linkList2)
                {
                    foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrange in link.world.ArrangeList)
                    {
                        if (false == checkMonsterLevelCap(arrange.Dummy, levelcapMinus, levelcapPlus))
                        {
                            continue;
                        }

                        targetDummy = arrange.Dummy;
                        findLink = link;
                        break;
                    }

                    if (null != findLink)
                    {
                        break;
                    }

                    if (false == visitedWorldList.ContainsKey(link.world.Index))
                    {
                        visitedWorldList.Add(link.world.Index, link.world);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight allowWorld in link.world.AllowWorldList)
                    {
                        if (visitedWorldList.ContainsKey(allowWorld.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, allowWorld))
                        {
                            continue;
                        }

                        Link nextLink = new Link(allowWorld);
                        nextLink.prev = link;
                        linkList1.Add(nextLink);
                    }

                    foreach (Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp in link.world.WarpList)
                    {
                        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight checkFlyweight = null;

                        {
                            Logic.NTable.NFlyweight.NWorld.Place.Flyweight toPlace = Portal.CheckPortalToPlace(warp);

                            if (toPlace != null && warp.ToPlace.Flyweight.Equals(toPlace) == false)
                            {
                                checkFlyweight = toPlace.World;
                            }
                        }

                        if (checkFlyweight == null)
                        {
                            continue;
                        }

                        if (visitedWorldList.ContainsKey(checkFlyweight.Index))
                        {
                            continue;
                        }

                        if (false == Portal.CanUsePortalFromToPlace(link.world, checkFlyweight))
                        {
                            continue;
                        }

                        Link nextLink = new Link(checkFlyweight);
                        nextLink.prev = link;

                        if (linkList1.Contains(nextLink))
                        {
                            nextLink = null;
                        }
                        else
                        {
                            linkList1.Add(nextLink);
                        }
                    }
                }

                linkList2.Clear();
                if (null != findLink || linkList1.Count == 0)
                {
                    break;
                }

                ++i;
            }

            linkList1.Clear();
            linkList2.Clear();
            visitedWorldList.Clear();

            if (null == findLink)
            {
                return false;
            }

            // With no list to fill, targetDummy and toWorld are returned without converting the
            // route, and only CanUseNavigation decides.
            if (null == warpList)
            {
                toWorld = findLink.world;
                return CanUseNavigation(fromWorld, toWorld);
            }

            if (false == SelectLink(findLink, warpList))
            {
                return false;
            }

            // Reached only after SelectLink succeeds, so toWorld and targetDummy are both set on
            // this path.
            toWorld = findLink.world;

            return CanUseNavigation(fromWorld, toWorld);
        }
    }
}
