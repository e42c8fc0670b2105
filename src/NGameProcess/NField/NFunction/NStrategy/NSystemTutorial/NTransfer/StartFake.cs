/*
 * A tutorial step that opens the transfer map as if an NPC offered it. args has the form
 * "worldCode:dummyCode". Before anything changes, the player's current world is saved in a new
 * Context on the active tutorial subject. The player's world is then overwritten with the target
 * world. Finally the transfer function is cleared and reopened for the dummy's NPC and the target
 * world's group set. Any missing lookup returns before state is touched.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer
{

    //----------------------------------------------------------------------------------------
    public class StartFake : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "Transfer_StartFake";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null == scene.Transfer || null == scene.Transfer.Control)
            {
                return;
            }

            // For example, "W1:D7" yields worldCode "W1" and dummyCode "D7". Any third segment is
            // ignored, and input with no colon returns early.
            string[] split = args.Split(':');
            if (2 > split.Length)
            {
                return;
            }
            string worldCode = split[0];
            string dummyCode = split[1];

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchCode(worldCode);
            if (null == world || null == world.WorldGroup || null == world.WorldGroup.WorldGroupSet)
            {
                return;
            }

            Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(dummyCode);
            // The dummy must carry an NPC with at least one transfer entry, or there is nothing
            // for the map to offer.
            if (null == dummy || true == dummy.Npc.Null || 0 == dummy.Npc.TransferList.Count)
            {
                return;
            }

            Context context = new Context();
            // This must be read before the world is overwritten below, or the previous world would
            // be lost.
            context.WorldFlyweight = Logic.Static.Entity.User.Property.World.Flyweight;
            scene.SystemTutorial.ActiveSubject.Context = context;

            Logic.Static.Entity.User.Property.World.Flyweight = world;

            // Clear runs before OpenMap so the map opens from a reset transfer state.
            NGameProcess.NField.NFunction.Transfer.Clear();
            NGameProcess.NField.NFunction.Transfer.OpenMap(dummy, world.WorldGroup.WorldGroupSet);
        }
    }
}
