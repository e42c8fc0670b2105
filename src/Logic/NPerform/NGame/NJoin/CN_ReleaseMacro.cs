
/*
 * Sends the number of failed answers under the Join CN_ReleaseMacro code; it follows the same
 * Execute and Send pattern as the ICommand classes but does not declare that interface.
 */
namespace Logic.NPerform.NGame.NJoin
{
	/// <summary>
	/// Answers the anti-macro check with the number of wrong answers given.
	/// </summary>
	public class CN_ReleaseMacro
	{
		private int failCount;

		public CN_ReleaseMacro(int failCount)
		{
			this.failCount = failCount;
		}

		public string Description
		{
			get
			{
				return string.Format("NJoin.CN_ReleaseMacro : {0}", this.failCount);
			}
		}

		public void Execute()
		{
			// With no using directive in this file, Writer is named in full; Static resolves to
			// Logic.Static from inside this namespace.
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Join.CN_ReleaseMacro);
			writer.Write(this.failCount);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(int failCount)
		{
			CN_ReleaseMacro self = new CN_ReleaseMacro(failCount);
			self.Execute();
		}
	}
}
