/*
 * Applies one developer option toggle. It reads an option name and a bool, sets the matching flag
 * in the user's DevOptionStock, and notifies the battler property that it changed.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_DevOptionAdd : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_DevOptionAdd; } }

        public void Execute(Reader reader)
        {
            bool r;

            string optionName;
            r = reader.Read(out optionName);
            bool optionValue;
            r = reader.Read(out optionValue);
            // Returns before touching the user if the bool could not be read.
            if (false == r)
                return;

            NFeature.User user = Logic.Static.Entity.User;

            // The name is matched against the EBoolean member names by exact string comparison. An
            // unknown name changes no flag, but OnChanged still runs.
            if (NTable.NSubFlyweight.Option.Type.EBoolean.PassElite.ToString().Equals(optionName))
                user.Property.Actor.DevOptionStock.PassElite = optionValue;
            if (NTable.NSubFlyweight.Option.Type.EBoolean.SkipCooltime.ToString().Equals(optionName))
                user.Property.Actor.DevOptionStock.SkipCooltime = optionValue;
            if (NTable.NSubFlyweight.Option.Type.EBoolean.AutoQuestNavigation.ToString().Equals(optionName))
                user.Property.Actor.DevOptionStock.AutoQuestNavigation = optionValue;
            if (NTable.NSubFlyweight.Option.Type.EBoolean.AutoQuestBot.ToString().Equals(optionName))
                user.Property.Actor.DevOptionStock.AutoQuestBot = optionValue;
            
            Logic.Static.Entity.User.Property.Battler.OnChanged();
        }
    }
}
