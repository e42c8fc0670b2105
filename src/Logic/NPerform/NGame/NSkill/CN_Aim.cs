/*
 * Posts a Skill CN_Aim packet with the current server tick, a skill index and an angle; Send
 * constructs the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NSkill
{
	public class CN_Aim : ICommand
	{
		private ushort skillIndex;

		private int angle;

		public string Description
		{
			get
			{
				return string.Format("Skill.CN_Aim {0}/{1}", skillIndex, angle);
			}
		}

		public CN_Aim(ushort skillIndex, int angle)
		{
			this.skillIndex = skillIndex;
			this.angle = angle;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_Aim);
			// The tick is read when Execute runs, not at construction, and it is written ahead of
			// the skill index and angle.
			ulong serverTick = Static.Entity.ServerTick;
			writer.Write(serverTick);
			writer.Write(skillIndex);
			writer.Write(angle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort skillIndex, int angle)
		{
			CN_Aim command = new CN_Aim(skillIndex, angle);
			command.Execute();
		}
	}
}
