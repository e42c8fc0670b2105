/*
 * Builds the character-creation request under the QA_CreateCharacter code from job, gender,
 * nickname, eleven appearance ushorts and an int option. The constructor only stores them, Execute
 * writes all fourteen in a fixed order and posts the packet on Logic.Static.Entity.Channel, and
 * Send does both steps in one call. Description lists the fields in that same order.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NJoin
{
	public class QA_CreateCharacter : ICommand
	{
		private ushort job;
		private ushort gender;
		private string nickName;
		private ushort body;
		private ushort cloth;
		private ushort face;
		private ushort hair;
		private ushort hairColor;
		private ushort top;
		private ushort bottom;
		private ushort shoes;
		private ushort lensColor;
		private ushort ear;
		private int option;

		/// <summary>
		/// Most parameters are ushort, so a caller that swaps two of them, such as hair and
		/// hairColor, still compiles and sends the wrong values.
		/// </summary>
		public QA_CreateCharacter(ushort job, ushort gender, string nickName, ushort body, ushort cloth, ushort face, ushort hair, ushort hairColor, ushort top, ushort bottom, ushort shoes, ushort lensColor, ushort ear, int option)
		{
			this.job = job;
			this.gender = gender;
			this.nickName = nickName;
			this.body = body;
			this.cloth = cloth;
			this.face = face;
			this.hair = hair;
			this.hairColor = hairColor;
			this.top = top;
			this.bottom = bottom;
			this.shoes = shoes;
			this.lensColor = lensColor;
			this.ear = ear;
			this.option = option;
		}

		public string Description { get { return string.Format("Join.QA_CreateCharacter : {0} / {1} / {2} / {3} / {4} / {5} / {6} / {7} / {8} / {9} / {10} / {11} / {12} / {13}", job, gender, nickName, body, cloth, face, hair, hairColor, top, bottom, shoes, lensColor, ear, option); } }

		public void Execute()
		{
			// Wire order is job, gender, the nickname string, then the eleven appearance ushorts,
			// with the int option last; any change here must match the reading side.
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Join.QA_CreateCharacter);
			writer.Write(job);
			writer.Write(gender);
			writer.Write(nickName);
			writer.Write(body);
			writer.Write(cloth);
			writer.Write(face);
			writer.Write(hair);
			writer.Write(hairColor);
			writer.Write(top);
			writer.Write(bottom);
			writer.Write(shoes);
			writer.Write(lensColor);
			writer.Write(ear);
			writer.Write(option);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort job, ushort gender, string nickName, ushort body, ushort cloth, ushort face, ushort hair, ushort hairColor, ushort top, ushort bottom, ushort shoes, ushort lensColor, ushort ear, int option)
		{
			QA_CreateCharacter that = new QA_CreateCharacter(job, gender, nickName, body, cloth, face, hair, hairColor, top, bottom, shoes, lensColor, ear, option);
			that.Execute();
		}
	}
}
