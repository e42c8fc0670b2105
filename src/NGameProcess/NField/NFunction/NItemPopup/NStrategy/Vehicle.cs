using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Vehicle items use the consumable layout with no use button.
	/// </summary>
	public class Vehicle: Consumable
	{
		public override string Type { get { return "Vehicle"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.None; }
	}
}
