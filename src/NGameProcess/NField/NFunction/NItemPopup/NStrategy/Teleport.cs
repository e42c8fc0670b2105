using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Teleport items use the consumable layout and a teleport use button.
	/// </summary>
	public class Teleport: Consumable
	{
		public override string Type { get { return "Teleport"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.Teleport; }
	}
}
