using ClientLogic.Table.NFlyweight.NControl.PopupMessage;
using Logic.NConfig;
using Logic.NFeature;
using Logic.NPacket;
using Logic.NPacket.NLobby;
using Logic.NPacket.Json;
using Logic.Static;
using Swift.Infra.NInput;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		/// <summary>
		/// Holder for picking the item the chosen scroll is used on.
		/// </summary>
		public class PotentialScrollItemSelect : AObjectControl
		{
			public Item ScrollItem;
			
			public NGameObject.NControl.PotentialScrollItemSelect Control {
				get {
					return this.GetControl() as NGameObject.NControl.PotentialScrollItemSelect;
				}
			}
		}
	}
}
