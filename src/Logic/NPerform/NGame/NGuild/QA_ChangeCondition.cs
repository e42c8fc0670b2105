/*
 * Changes guild join conditions. The two constructors fill either joinType or joinable, and both
 * set joinLevel. Execute picks the packet layout from the GuildReform version switch, not from
 * which constructor ran: it writes joinType when that switch is enabled and joinable otherwise,
 * then joinLevel in both cases.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 14.가입조건변경
	public class QA_ChangeCondition : ICommand
	{
		private int   joinType  =  0;
		private bool joinable   = false;
		private int   joinLevel = 10;

		public QA_ChangeCondition(int joinType, int joinLevel)
		{
			this.joinType = joinType;
			this.joinLevel = joinLevel;
		}

		public QA_ChangeCondition(bool joinable, int joinLevel)
		{
			this.joinable  = joinable;
			this.joinLevel = joinLevel;
		}

		/// <summary>
		/// The log text shows joinable and joinLevel, whichever constructor was used.
		/// </summary>
		public string Description { get { return string.Format("Guild.QA_ChangeCondition : {0} / {1}", joinable, joinLevel); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_ChangeCondition);
			// Example: Send(true, 20) with GuildReform enabled posts joinType 0 and then 20,
			// because joinable is not written on that path.
			bool eventGuildCreate = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
			if (eventGuildCreate == true)
			{
				writer.Write(joinType);
			}
			else
			{
				writer.Write(joinable);
			}
			// joinLevel is always the last value, after the int or the bool chosen above.
			writer.Write(joinLevel);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(int joinType, int joinLevel)
		{
			QA_ChangeCondition that = new QA_ChangeCondition(joinType, joinLevel);
			that.Execute();
		}

		public static void Send(bool joinable, int joinLevel)
		{
			QA_ChangeCondition that = new QA_ChangeCondition(joinable, joinLevel);
			that.Execute();
		}
	}
}
