/*
 * Handles the answer to a skill purchase. A failure unlocks the user's skill action at the current
 * server tick and stops there. On success it reads the skill index, resolves the skill entry,
 * inserts it into the deck and records it as bought. It marks the skill as the rush or second-jump
 * skill when its data says so, enables its button, refreshes stats and raises the buy event.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class SA_Buy : IPacket
    {
        public SA_Buy() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.SA_Buy;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (var ack = new Code.Ack(reader))
            {
                if (ack.Success == false)
                {
                    ulong serverTick = Logic.Static.Entity.ServerTick;
                    Logic.Static.Entity.User.Property.Action.ChangeToSkillUnLock(serverTick); // 쿨타임 없앤 경우 이팩트 켜지는 거 방지
                    return;
                }

                ushort skillIndex;
                Swift.Infra.Trace.Assert(reader.Read(out skillIndex));

                var flyweight = NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
                Swift.Infra.Trace.Assert(null != flyweight);

                Logic.Static.Entity.User.SkillDeck.Insert(flyweight);
                Logic.Static.Entity.User.SkillDeck.BuySkillInsert(flyweight);

                // The rush and second-jump checks are independent, so one skill can fill both
                // markers.
                if (flyweight.RushQuickSlot == true)
                {
                    Logic.Static.Entity.User.SkillDeck.RushFlyweight = flyweight;  
                }

                if (flyweight.SecondJump.Null == false)
                {
                    Logic.Static.Entity.User.SkillDeck.SecondJumpFlyweight = flyweight;
                }

                Logic.Static.Entity.User.SkillDeck.SetButtonSkill(flyweight,true);
				Logic.Static.Entity.User.Property.Battler.OnChanged();

                Logic.NEvent.Static.GameSkill.OnBuy(flyweight);
            }
        }
    }
}
