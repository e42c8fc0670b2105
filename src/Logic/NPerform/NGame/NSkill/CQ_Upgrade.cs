/*
 * Sends a skill upgrade request as a packet tagged with the upgrade code and carrying one ushort
 * skill index.
 */
namespace Logic.NPerform.NGame.NSkill
{
	using Swift.Infra.Network.Packet;

	public class CQ_Upgrade : ICommand
	{
		private ushort skillIndex;

		public CQ_Upgrade(ushort skillIndex)
		{
			this.skillIndex = skillIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CQ_Upgrade {0}", this.skillIndex);
			}
		}

		public void Execute()
		{
			Writer w = new Writer(Logic.NProtocol.NCode.Game.Skill.CQ_Upgrade);
			w.Write(this.skillIndex);
			Logic.Static.Entity.Channel.Post(w);
		}

		/// <summary>
		/// Shortcut that builds the command and executes it at once, without keeping it.
		/// </summary>
		public static void Send(ushort skillIndex)
		{
			var cmd = new CQ_Upgrade(skillIndex);
			cmd.Execute();
		}
	}
}
