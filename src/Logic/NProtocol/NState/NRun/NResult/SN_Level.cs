/*
 * Applies the server's level notice to the local player. It reads the new level, the experience
 * gained and the new experience total, in that order, and looks the level up in the player's job
 * level tree. It then stores the experience and that level entry, refreshes battler stats, and
 * raises the level-change and experience events.
 */
namespace Logic.NProtocol.NState.NRun.NResult
{
    internal class SN_Level : IPacket
    {
        public SN_Level() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Result.SN_Level;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool y = true;

            ushort level;
            Swift.Infra.Trace.Assert(reader.Read(out level));

            int increaseExperience;
            Swift.Infra.Trace.Assert(reader.Read(out increaseExperience));

            long experience;
            Swift.Infra.Trace.Assert(reader.Read(out experience));

            // Captured before the level entry is replaced, so the level-change event gets both the
            // previous index and the received level.
            ushort oldLevelIndex = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            NTable.NFlyweight.NCharacter.JobLevel.BinaryFlyweight flyweight;
            bool found = Logic.Static.Entity.User.Property.Player.Job.LevelTree.TryGetValue(level, out flyweight);
			Swift.Infra.Trace.Assert(y == found);

			Logic.Static.Entity.User.Property.Player.Experience = experience;
            Logic.Static.Entity.User.Property.Player.Level = flyweight;
			Logic.Static.Entity.User.Property.Battler.OnChanged();

            Logic.NEvent.Static.GameResult.OnChangeLevel(oldLevelIndex, level);
            Logic.NEvent.Static.GameResult.OnExperience(increaseExperience, experience);
        }
    }
}
