using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Weather effect items use the consumable layout and a weather effect use button.
	/// </summary>
	public class WeatherEffect: Consumable
	{
		public override string Type { get { return "WeatherEffect"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.WeatherEffect; }
	}
}
