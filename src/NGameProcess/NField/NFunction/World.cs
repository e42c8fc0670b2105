/*
 * Tells whether a world table row is an instance, judged only by its emigrater type: the dungeon
 * kinds, guild agit and wait room count as instances.
 */
namespace NGameProcess.NField.NFunction
{
    public static class World
    {
        public static bool IsInstance(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight flyweight)
        {
            // The listed types share one true result, and any other EType value falls through to
            // false.
            switch (flyweight.Emigrater.eType)
            {
                case Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.SingleDungeon:
                case Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.MiniDungeon:
                case Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.PartyDungeon:
                case Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.EliteDungeon:
                case Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.GuildAgit:
                case Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.ExpeditionDungeon:
                case Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.WaitRoom:
                    return true;
                default:
                    return false;
            }
        }
    }
}
