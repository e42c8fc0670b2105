/*
 * Posts an expedition time-extension packet that carries only its protocol code and no payload;
 * Send creates the command and runs Execute at once.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 02. 응답. 시간 연장
	public class CN_TimeExtend : ICommand
	{
		public CN_TimeExtend()
		{
		}

		public string Description { get { return string.Format("Expedition.CN_TimeExtend : "); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.CN_TimeExtend);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			CN_TimeExtend that = new CN_TimeExtend();
			that.Execute();
		}
	}
}
