/*
 * Tells the server which skill set is active, then stores the same index in the local quick slot
 * state. Send builds the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NSkill
{
	public class CN_ActiveSkillSet : ICommand
	{
		private int index;

		public string Description
		{
			get
			{
				return string.Format("Skill.CN_ActiveSkillSet {0}", index);
			}
		}

		public CN_ActiveSkillSet(int index)
		{
			this.index = index;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_ActiveSkillSet);
			writer.Write(index);
			Static.Entity.Channel.Post(writer);
			// The local value is updated right after the post, without waiting for any reply.
			Static.Entity.User.QuickSlot.ActiveSkillSet = index;
		}

		public static void Send(int index)
		{
			CN_ActiveSkillSet command = new CN_ActiveSkillSet(index);
			command.Execute();
		}
	}
}
