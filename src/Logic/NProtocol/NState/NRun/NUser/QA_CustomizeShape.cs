/*
 * Applies a confirmed appearance change to the local player. After a successful ack it reads six
 * ushort indices in a fixed order, and that order must match what the server writes, because each
 * Read takes the next value from the packet. Each index is resolved through its own customize
 * table and the resulting flyweight is stored on the player. OnCustomizeShape is raised last.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_CustomizeShape : IPacket
	{
		public QA_CustomizeShape()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_CustomizeShape; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				// 체형
				ushort bodyIndex;
				check = reader.Read(out bodyIndex);

				// 귀
				ushort earIndex;
				check = reader.Read(out earIndex);

				// 얼굴
				ushort faceIndex;
				check = reader.Read(out faceIndex);

				// 머리스타일
				ushort hairIndex;
				check = reader.Read(out hairIndex);

				// 머리카락 색
				ushort hairColorIndex;
				check = reader.Read(out hairColorIndex);

				// 눈동자 색
				ushort lensColorIndex;
				check = reader.Read(out lensColorIndex);

				// Each Read assigns to check and replaces the previous result, so this assert sees
				// only the result of the lens colour read.
				Swift.Infra.Trace.Assert(check == true);

				// Body, ear, face and hair are looked up through BinaryContainer and yield
				// BinaryFlyweight types; hair colour and lens colour use Container and plain
				// Flyweight types.
				NTable.NFlyweight.NCustomize.Body.BinaryFlyweight bodyFlyweight  = Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.SearchIndex(bodyIndex);
				Swift.Infra.Trace.Assert(null != bodyFlyweight);
				Logic.Static.Entity.User.Property.Player.SetBody(bodyFlyweight);

				NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight earFlyweight = Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance.BinaryContainer.SearchIndex(earIndex);
				Swift.Infra.Trace.Assert(null != earFlyweight);
				Logic.Static.Entity.User.Property.Player.SetEar(earFlyweight);

				NTable.NFlyweight.NCustomize.Face.BinaryFlyweight faceFlyweight = Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.BinaryContainer.SearchIndex(faceIndex);
				Swift.Infra.Trace.Assert(null != faceFlyweight);
				Logic.Static.Entity.User.Property.Player.SetFace(faceFlyweight);

				NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight hairFlyweight = Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.BinaryContainer.SearchIndex(hairIndex);
				Swift.Infra.Trace.Assert(null != hairFlyweight);
				Logic.Static.Entity.User.Property.Player.SetHair(hairFlyweight);

				NTable.NFlyweight.NCustomize.HairColor.Flyweight hairColorFlyweight = Logic.NTable.NFlyweight.NCustomize.HairColor.Static.Instance.Container.SearchIndex(hairColorIndex);
				Swift.Infra.Trace.Assert(null != hairColorFlyweight);
				Logic.Static.Entity.User.Property.Player.SetHairColor(hairColorFlyweight);

				NTable.NFlyweight.NCustomize.LensColor.Flyweight lensColorFlyweight = Logic.NTable.NFlyweight.NCustomize.LensColor.Static.Instance.Container.SearchIndex(lensColorIndex);
				Swift.Infra.Trace.Assert(null != lensColorFlyweight);
				Logic.Static.Entity.User.Property.Player.SetLensColor(lensColorFlyweight);

				// The event fires only after all six setters have run, and it carries the raw
				// indices, not the flyweights.
				Logic.NEvent.Static.GameUser.OnCustomizeShape(bodyIndex, earIndex, faceIndex, hairIndex, hairColorIndex, lensColorIndex);
			}
		}
	}
}
