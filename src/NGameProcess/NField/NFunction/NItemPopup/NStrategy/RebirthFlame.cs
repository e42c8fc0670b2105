using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Rebirth flames use the consumable layout and a rebirth flame use button.
	/// </summary>
	public class RebirthFlame: Consumable
	{
		public override string Type { get { return "RebirthFlame"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.RebirthFlame; }
	}
}
