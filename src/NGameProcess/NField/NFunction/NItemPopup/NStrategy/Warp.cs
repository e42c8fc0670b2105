using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Warp scrolls use the consumable layout and need the scroll's level.
	/// </summary>
	public class Warp: Consumable
	{
		public override string Type { get { return "Warp"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.Warp; }

		public override bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			requiredLevel = itemFlyweight.Warp.Level;
			return true;
		}
	}
}
