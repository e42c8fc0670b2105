/*
 * Decides whether the player may use a warp portal and finds the portal the field agent stands at.
 * GetPortalCondition is the one check that every other query here runs through. It picks the
 * destination place, which a quest may redirect, and tests the player's level against that
 * destination world's required level. It then asks the quest logic and returns the first failing
 * reason. The by-world helpers run that check over a world's inbound warps, and the bool wrappers
 * reduce a condition to open or not.
 */
namespace NGameProcess.NField.NFunction
{
    using LFlyweight = Logic.NTable.NFlyweight.NWorld.Warp.Flyweight;

    public static class Portal
    {
        static public PortalCondition GetPortalCondition(LFlyweight flyweight, out bool PortalHide)
        {
            PortalHide = false;
            if (flyweight != null)
            {
                // A null flyweight skips every check and yields Open. The table's destination is
                // the default; a place returned by the quest redirect replaces it, so the level
                // test uses the redirected world when there is one.
                Logic.NTable.NFlyweight.NWorld.Place.Flyweight ToPlace = flyweight.ToPlace.Flyweight;
                Logic.NTable.NFlyweight.NWorld.Place.Flyweight checkPlace = CheckPortalToPlace(flyweight);

                if(checkPlace != null)
                {
                    ToPlace = checkPlace;
                }
                if (ToPlace != null)
                {
                    // Level is tested before quest: when the level is too low the quest check is
                    // never made and PortalHide stays false. Example: level 30 against a required
                    // 40 returns Close_Level. A null destination skips only the level test.
                    bool open = (Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value >= ToPlace.World.RequiredLevel);
                    if (!open) return PortalCondition.Close_Level;
                }
                // The quest logic sets PortalHide as well as the result; a false result gives
                // Close_Quest.
                bool successAddQuest = Quest.CheckWarpCondition(flyweight, out PortalHide);
                if (!successAddQuest) return PortalCondition.Close_Quest;
            }
            return PortalCondition.Open;
        }

        /// <summary>
        /// The warp of the player's world whose place the agent stands in: on the place's terrain,
        /// within half the place's width of its x. Null when the agent stands at no portal.
        /// </summary>
        static public LFlyweight SearchWarp(NGameObject.NObject.NField.Agent agent)
        {
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.Static.Entity.User.Property.World.Flyweight;
            if (null == world || null == agent.ActionNew.Walker.Terrain)
                return null;

            // The agent's x is truncated to an int before it is compared.
            int x = (int)agent.ActionNew.Walker.Relative.x;
            foreach (LFlyweight warp in world.WarpList)
            {
                Logic.NTable.NFlyweight.NWorld.Place.Flyweight place = warp.FromPlace.Flyweight;
                if (null == place || place.Terrain.Value != agent.ActionNew.Walker.Terrain.Index)
                    continue;
                // Doubling the distance avoids halving an odd width: with X 100 and Width 41, x
                // from 80 to 120 matches, since |120-100|*2 = 40 <= 41. The first matching warp in
                // WarpList order wins.
                if (System.Math.Abs(x - place.X.Value) * 2 <= place.Width.Value)
                    return warp;
            }
            return null;
        }

        static public bool CanUsePortal(LFlyweight flyweight, out bool PortalHide)
        {
            PortalHide = false;
            PortalCondition open = GetPortalCondition(flyweight, out PortalHide);
            return (open == PortalCondition.Open);
        }

        static public PortalCondition GetAllPortalConditionByToPlace(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toPlace)
        {
            bool portalHide = false;
            // Returns the first non-Open reason in WarpList_In order, so list order decides which
            // reason is reported. An empty list gives Open, and each warp's hide flag is
            // discarded.
            foreach(LFlyweight portal in toPlace.WarpList_In)
            {
                PortalCondition pc = GetPortalCondition(portal, out portalHide);
                if(pc != PortalCondition.Open)
                {
                    return pc;
                }
            }
            return PortalCondition.Open;
        }

        static public PortalCondition GetPortalConditionFromToPlace(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromPlace, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toPlace)
        {
            bool portalHide = false;
            foreach (LFlyweight portal in toPlace.WarpList_In)
            {
                // Only inbound warps whose source place lies in fromPlace's world count; if none
                // do, the result is Open.
                if (portal.FromPlace.Flyweight.World.Equals(fromPlace))
                {
                    PortalCondition pc = GetPortalCondition(portal, out portalHide);
                    if (pc != PortalCondition.Open)
                    {
                        return pc;
                    }
                }
            }
            return PortalCondition.Open;
        }

        static public bool CanUseAllPortalToPlace(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toPlace)
        {
            PortalCondition open = GetAllPortalConditionByToPlace(toPlace);
            return (open == PortalCondition.Open);
        }

        static public bool CanUsePortalFromToPlace(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromPlace, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toPlace)
        {
            PortalCondition open = GetPortalConditionFromToPlace(fromPlace, toPlace);
            return (open == PortalCondition.Open);
        }


        static public Logic.NTable.NFlyweight.NWorld.Place.Flyweight CheckPortalToPlace(LFlyweight flyweight)
        {
            // The redirect's place name is dropped here; CheckPortalToPlaceANndGetName returns it
            // as well.
            string placeName = string.Empty;
            return Quest.CheckWarpToPlace(flyweight, out placeName);
        }

        static public Logic.NTable.NFlyweight.NWorld.Place.Flyweight CheckPortalToPlaceANndGetName(LFlyweight flyweight, out string changePlaceName)
        {
            changePlaceName = string.Empty;
            return Quest.CheckWarpToPlace(flyweight, out changePlaceName);

        }

        /// <summary>
        /// GetPortalCondition tests level before quest, so Close_Level hides any quest failure.
        /// </summary>
        public enum PortalCondition{
            Open,
            Close_Level,
            Close_Quest
        }
    }
}
