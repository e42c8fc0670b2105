/*
 * Posts an expedition room-change packet that carries only its protocol code and no payload; Send
 * creates the command and runs Execute at once.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 00. 응답. 방 바꾸기
	public class CN_RoomChange : ICommand
	{
		public CN_RoomChange()
		{
		}

		public string Description { get { return string.Format("Expedition.CN_RoomChange : "); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.CN_RoomChange);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			CN_RoomChange that = new CN_RoomChange();
			that.Execute();
		}
	}
}
