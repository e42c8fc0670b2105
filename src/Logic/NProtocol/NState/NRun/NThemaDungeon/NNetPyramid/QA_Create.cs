/*
 * Handles the answer to creating a net pyramid room. The enter-sent flag is cleared before the ack
 * check, so it resets on failure too. On success it reads the dungeon entry index, mode index and
 * head count. It stores the looked-up dungeon entry and mode on the user, then opens the wait room
 * through the event with the player's character number and that count.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
    internal class QA_Create : IPacket
    {
        public QA_Create() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.QA_NetPyramidCreate;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

			Logic.Static.Entity.User.ThemaDungeon.enterSend = false;

            using (var a = new Code.Ack(reader))
            {
                if (a.Success == false)
                {
                    return;
                }

                bool OK;

                int flyweightIndex;
                OK = reader.Read(out flyweightIndex);

                int modeIndex;
                OK = reader.Read(out modeIndex);

                int people;
                OK = reader.Read(out people);
                Swift.Infra.Trace.Assert(T == OK);

                NFeature.User user = Logic.Static.Entity.User;

				user.ThemaDungeon.Flyweight = NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);
				user.ThemaDungeon.ModeIndex = modeIndex;

				Logic.NEvent.Static.GameThemaDungeon.OnWaitRoomOpen(true, Logic.Static.Entity.User.Property.Player.CharNo, people, true);
            }
        }
    }
}
