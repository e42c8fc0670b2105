using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	/// <summary>
	/// Boxes use the box layout, whose use button opens the box, and need the box's level.
	/// </summary>
	public class Box: Consumable
	{
		public override string Type { get { return "Box"; } }

		public override BtnUseHandleType GetBtnUseHandle(Info info) { return BtnUseHandleType.Box; }

		public override PopupType GetPopupType(Info info) { return PopupType.Box; }

		public override bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			requiredLevel = itemFlyweight.Box.Level;
			return true;
		}
	}
}
