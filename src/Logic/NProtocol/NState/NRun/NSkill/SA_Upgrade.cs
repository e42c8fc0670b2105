/*
 * Handles the answer to a skill upgrade; a failure unlocks the skill action at the current server
 * tick. On success it upgrades the first skill index. If a count follows, it reads and upgrades
 * that many more indexes. Battler stats are refreshed once, after all upgrades. Each upgrade swaps
 * the skill in the deck for its upgrade entry, moves the rush and second-jump markers to it,
 * enables its button and raises the upgrade event.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class SA_Upgrade : IPacket
    {
        public SA_Upgrade() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.SA_Upgrade;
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

                upgrade(skillIndex);

				ushort skillCount;
				// The count is optional; when it cannot be read, only the first skill is upgraded.
				bool OK = reader.Read(out skillCount);

                if (OK)
                {
                    for (int i = 0; i < skillCount; i++)
                    {
						Swift.Infra.Trace.Assert(reader.Read(out skillIndex));
						upgrade(skillIndex);
                    }
                }

				Logic.Static.Entity.User.Property.Battler.OnChanged();
            }
        }

        /// <summary>
        /// Removes the skill by its old index and inserts the upgrade entry taken from the old
        /// skill's own data.
        /// </summary>
        public void upgrade(ushort skillIndex)
        {
			var flyweight = NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
            Swift.Infra.Trace.Assert(null != flyweight);

            Logic.Static.Entity.User.SkillDeck.Remove(skillIndex);
            Logic.Static.Entity.User.SkillDeck.Insert(flyweight.Upgrade.Skill);

            if (flyweight.RushQuickSlot == true)
            {
                // Cleared here and set again below only if the upgraded skill has the flag, so the
                // rush marker does not stay on the replaced skill.
                Logic.Static.Entity.User.SkillDeck.RushFlyweight = null;
            }

            if (flyweight.Upgrade.Skill.RushQuickSlot == true)
            {
                Logic.Static.Entity.User.SkillDeck.RushFlyweight = flyweight.Upgrade.Skill;
            }

            // 기존에 스킬을 세카드 점프 하고 있을 경우 일단 제거
            if (flyweight.SecondJump.Null == false)
            {
                Logic.Static.Entity.User.SkillDeck.SecondJumpFlyweight = null;
            }
			
			if(flyweight.Upgrade.Skill.SecondJump.Null == false)
			{
				Logic.Static.Entity.User.SkillDeck.SecondJumpFlyweight = flyweight.Upgrade.Skill;
			}

			Logic.Static.Entity.User.SkillDeck.SetButtonSkill(flyweight.Upgrade.Skill, true);
            Logic.NEvent.Static.GameSkill.OnUpgrade(flyweight, flyweight.Upgrade.Skill);
        }
    }
}
