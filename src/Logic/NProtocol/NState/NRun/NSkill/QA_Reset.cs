/*
 * On a successful reset answer, empties the user's skill deck and rebuilds it from the rest of the
 * packet. It then refreshes battler stats and raises the reset event; a failed ack changes
 * nothing.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class QA_Reset : IPacket
    {
        public QA_Reset() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.QA_Reset;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (var ack = new Code.Ack(reader))
            {
                if (ack.Success == false) { return; }

                Logic.Static.Entity.User.SkillDeck.Clear();
                Logic.Static.Entity.User.SkillDeck.Deserialize(reader);

                Logic.Static.Entity.User.Property.Battler.OnChanged();
                Logic.NEvent.Static.GameSkill.OnReset();
            }
        }
    }
}
