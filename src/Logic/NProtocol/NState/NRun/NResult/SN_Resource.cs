/*
 * Applies a resource update to one entity chosen by handle. After the fixed fields it reads a
 * trailing revive timer that may be absent. For the local player it writes health and mana and
 * raises the full resource event, including both timers. For any other handle it updates the same
 * two values on the agent found in the container and raises the agent overload, or logs a warning
 * if no agent matches.
 */
namespace Logic.NProtocol.NState.NRun.NResult
{
    internal class SN_Resource : IPacket
    {
        public SN_Resource() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Result.SN_Resource;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            uint handle;
            long hp;
            int increaseMp;
            int decreaseMp;
            ushort increaseSkillPoint;
            byte increaseChakra;
            long increaseExperience;
            int increaseGold;
            ulong reducePkTimer;
            ulong reviveTimer;

            bool OK = reader.Read(out handle);
            OK = reader.Read(out hp);
            OK = reader.Read(out increaseMp);
            OK = reader.Read(out decreaseMp);
            OK = reader.Read(out increaseSkillPoint);
            OK = reader.Read(out increaseChakra);
            OK = reader.Read(out increaseExperience);
            OK = reader.Read(out increaseGold);
            OK = reader.Read(out reducePkTimer);
            Swift.Infra.Trace.Assert(T == OK);
            // The revive timer is optional: a failed read falls back to 0 instead of going through
            // the assert used for the other fields.
            OK = reader.Read(out reviveTimer);
            if (OK == false) { reviveTimer = 0; }

            if (handle == Logic.Static.Entity.User.Handle)
            {
                Logic.Static.Entity.User.Property.Actor.Health64	= hp;
                // Mana takes the increaseMp value directly, the same way health takes hp.
                Logic.Static.Entity.User.Property.Actor.Mana		= increaseMp;

                Logic.NEvent.Static.GameResult.OnResource(hp, increaseMp, decreaseMp, increaseSkillPoint, increaseChakra, increaseExperience, increaseGold, reducePkTimer, reviveTimer);
            }
            else
            {
                var agent = NFeature.NAgent.Static.Container.Search(handle);

                if (agent == null)
                {
                    Logic.NEvent.Static.Base.OnWarning("Result.SN_Resource not exist agent " + handle);
                }
                else
                {
                    agent.Property.Actor.Health64 = hp;
                    agent.Property.Actor.Mana     = increaseMp;

                    // The agent overload gets no PK or revive timers; only the local player's
                    // event carries them.
                    Logic.NEvent.Static.GameResult.OnResource(agent, hp, increaseMp, decreaseMp, increaseSkillPoint, increaseChakra, increaseExperience, increaseGold);
                }
            }
        }
    }
}
